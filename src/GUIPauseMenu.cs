/*
 * PauseGame toggles between paused and running: pausing stops time, flags both SFXScripts and the
 * Metro sound, moves this object over the camera in finalColor, hides the GUI groups and shows an
 * ad; resuming undoes each step. Start also sets overlay sorting for the objects named PauseMenu
 * and GamePaused.
 */
using UnityEngine;

public class GUIPauseMenu : MonoBehaviour {

	public Color transparentColor;
	public Color finalColor;
	bool paused;
	Vector3 startingPosition;
	GameObject gui;
	GameObject guiTexts;
	GameObject touchControls;
	Texture startingTexture;
	Controller controller;

	// Use this for initialization
	void Start () {
		// GameObject.Find skips inactive objects, so these groups are cached here, before pausing
		// deactivates them.
		gui = GameObject.Find("GUI");
		guiTexts = GameObject.Find("GUITexts");
		touchControls = GameObject.Find("TouchControls");
		startingTexture = GameObject.Find("GUI_pauseButton").GetComponent<GUITexture>().texture;
		
		if (this.name == "PauseMenu"){
			GetComponent<Renderer>().sortingLayerName = "Overlay";
			GetComponent<Renderer>().material.color = transparentColor;
			// Only the PauseMenu object records a home position to return to on resume.
			startingPosition = transform.position;
		}
		else if(this.name == "GamePaused"){
			GetComponent<Renderer>().sortingLayerName = "Overlay";
			GetComponent<Renderer>().sortingOrder = 1;
		}

	
	}
	
	void PauseGame(){
		if (paused == true){
			GameObject.Find("AdManager").SendMessage("HideAd");
			Time.timeScale = 1;
			GameObject.Find("Hukot").GetComponent<SFXScript>().gamePaused = false;
			GameObject.Find("Tudum").GetComponent<SFXScript>().gamePaused = false;
			GameObject.Find("Metro").SendMessage("SwitchSound",false);
			paused = false;
			transform.position = startingPosition;
			GetComponent<Renderer>().material.color = transparentColor;
			gui.SetActive(true);
			guiTexts.SetActive(true);
			touchControls.SetActive(true);
			GameObject.Find("GUI_pauseButton").GetComponent<GUITexture>().texture = startingTexture;
		}
		
		else{
			Time.timeScale = 0;
			GameObject.Find("Hukot").GetComponent<SFXScript>().gamePaused = true;
			GameObject.Find("Tudum").GetComponent<SFXScript>().gamePaused = true;
			GameObject.Find("Metro").SendMessage("SwitchSound",true);
			paused = true;
			transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);
			GetComponent<Renderer>().material.color = finalColor;
			GameObject.Find("GUI_StationName_Background").SendMessage("HideImmediately");
			gui.SetActive(false);
			guiTexts.SetActive(false);
			touchControls.SetActive(false);
			GameObject.Find("AdManager").SendMessage("ShowAd");
		}
	
	}
	
	void GoToMenu(){
		GameObject.Find("AdManager").SendMessage("ShowAd");
		paused = false;
		// Time.timeScale persists across scene loads, so it is reset to 1 before the menu loads.
		Time.timeScale = 1;
		Application.LoadLevel("menu");
	}
}
