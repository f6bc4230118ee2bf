/*
 * Shows a paused prompt over a jumper. Brake and TapOnJumper move this overlay onto the jumper and
 * a prompt to the camera centre, hide the GUI, texts and touch controls, and set time scale to 0.
 * A click on the overlay undoes only the Brake state, restoring the positions saved in Start and
 * setting time scale back to 1.
 */
using UnityEngine;

public class SebevrahTutorial : MonoBehaviour {
	GameObject gui, guiTexts, touchControls;
	bool brakeShown;
	Vector3 overlayStartingPosition, brakeStartingPosition, tapOnJumperStartingPosition;
	GameObject brake, tapOnJumper;

	// Use this for initialization
	void Start () {
		brake = GameObject.Find ("Brake!");
		tapOnJumper = GameObject.Find ("TapOnJumper");
		// Start must run before any prompt appears, since SetToStartingPositions restores the
		// positions captured here.
		overlayStartingPosition = transform.position;
		brakeStartingPosition = brake.transform.position;
		tapOnJumperStartingPosition = tapOnJumper.transform.position;

		gui = GameObject.Find ("GUI");
		guiTexts = GameObject.Find ("GUITexts");
		touchControls = GameObject.Find ("TouchControls");
	}

	void OnMouseUp()
	{
		if(brakeShown)
		{
			brakeShown = false;
			SetToStartingPositions();

			gui.SetActive(true);
			guiTexts.SetActive(true);
			touchControls.SetActive(true);
			Time.timeScale = 1;
		}
	}

	void Brake(GameObject jumper){
		brakeShown = true;
		transform.position = jumper.transform.position;
		brake.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, 0);

		gui.SetActive (false);
		guiTexts.SetActive(false);
		touchControls.SetActive (false);

		Time.timeScale = 0;
	}

	/// <summary>
	/// Unlike Brake, this leaves brakeShown false, so OnMouseUp does not resume from this state.
	/// </summary>
	void TapOnJumper(GameObject jumper){
		transform.position = jumper.transform.position;
		tapOnJumper.transform.position = new Vector3 (Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
		
		gui.SetActive (false);
		guiTexts.SetActive(false);
		touchControls.SetActive (false);
		
		Time.timeScale = 0;
	}

	void SetToStartingPositions()
	{
		transform.position = overlayStartingPosition;
		brake.transform.position = brakeStartingPosition;
		tapOnJumper.transform.position = tapOnJumperStartingPosition;
	}
}
