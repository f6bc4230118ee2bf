/*
 * Watches one waiting passenger's height above the Vagons object and the Metro Controller's v each
 * frame. Below 35 units it is marked jumped and drawn on the Metro layer, and below 27.5 it is
 * marked dead. While the PlayerPrefs key nePrvniSebevrah is 0, it sends Brake and TapOnJumper to
 * Sebevrah_overlay, each once. Tapping a jumped, living passenger spawns passengerOut already at
 * the door and reports SavedPassenger.
 */
using UnityEngine;

public class PassengerS : MonoBehaviour {

	public float vzdalenostOdMetra;
	private GameObject vagons, guimoney;
	public Sprite corpse, passenger_S_Sprite;
	public bool jumped, dead, oldJumped, oldDead;
	public GameObject passengerOut;
	public bool mezistanice;
	private GameObject sebevrahOverlay;
	public float v;
	private GameObject gui, guiTexts, touchControls;
	private bool brakeShown, tapOnJumperShown;

	void Start () {

		sebevrahOverlay = GameObject.Find("Sebevrah_overlay");
		gui = GameObject.Find("GUI");
		guiTexts = GameObject.Find("GUITexts");
		touchControls = GameObject.Find("TouchControls");
		vagons = GameObject.Find("Vagons");
		guimoney = GameObject.Find("GUIMoney");
		GetComponent<Renderer>().sortingOrder = Mathf.CeilToInt(-transform.position.y*10);
	}

	void Update () {
		v = (GameObject.Find("Metro").GetComponent<Controller>().v);
		// Example: at y 100 with Vagons at y 70, the value is 30, which is jumped but not yet
		// dead.
		vzdalenostOdMetra = transform.position.y - vagons.transform.position.y;
		if (vzdalenostOdMetra < 35f) {
			jumped = true;
			GetComponent<Renderer>().sortingLayerName = "Metro";
			GetComponent<Renderer>().sortingOrder = -10;
			if (vzdalenostOdMetra < 27.5f) {
				dead = true;
			}
		}

		// The 82 threshold fires before the 35 jump line, and brakeShown limits it to once per
		// instance.
		if (vzdalenostOdMetra < 82f && PlayerPrefs.GetInt("nePrvniSebevrah") == 0 && brakeShown == false){
			sebevrahOverlay.SendMessage("Brake", this.gameObject);
			brakeShown = true;
		}

		if (jumped && !dead && v == 0 && PlayerPrefs.GetInt("nePrvniSebevrah") == 0 && tapOnJumperShown == false){
			sebevrahOverlay.SendMessage("TapOnJumper", this.gameObject);
			tapOnJumperShown = true;
		}

		// The old* fields are edge detectors, so each effect fires once. Death is checked first
		// and takes the jump with it, so a jumper hit in one frame stays a corpse.
		if (dead != oldDead) {
			GetComponent<SpriteRenderer>().sprite = corpse;
			GetComponent<Animator>().SetTrigger("dead");
			guimoney.SendMessage("DeadPassenger");
			GameObject.Find("AchievementCounter").SendMessage("DalsiMrtvej", "sebevrah");
			oldDead = dead;
			oldJumped = jumped;
			GameObject.Find("Metro").SendMessage("AbilityToAccelerate");
		}
		else if (jumped != oldJumped) {
			GetComponent<SpriteRenderer>().sprite = passenger_S_Sprite;
			GetComponent<Animator>().SetTrigger("jump");
			GameObject.Find("Metro").SendMessage("AbilityToAccelerate");
			oldJumped = jumped;
		}
	}

	/// <summary>
	/// OnMouseDown needs a collider on this object. Setting the key to 1 keeps later passengers
	/// from sending the overlay messages.
	/// </summary>
	void OnMouseDown() {
		if (jumped == true && dead == false) {
			if(PlayerPrefs.GetInt("nePrvniSebevrah") == 0){
				sebevrahOverlay.SendMessage("SetToStartingPositions");
				gui.SetActive(true);
				guiTexts.SetActive(true);
				touchControls.SetActive(true);
				Time.timeScale = 1;
				PlayerPrefs.SetInt("nePrvniSebevrah", 1);
			}
			GameObject.Find("Metro").SendMessage("AbilityToAccelerate");
			GameObject pasOut;

			// Start runs after Instantiate returns, so meziStanice is already set when the new
			// PassengerMover mirrors its sprite.
			if( mezistanice == true) {
				pasOut = Instantiate(passengerOut, new Vector3(this.transform.position.x+3, this.transform.position.y, this.transform.position.z), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
				pasOut.GetComponent<PassengerMover>().meziStanice = true;
			}
			else
			{
				pasOut = Instantiate(passengerOut, new Vector3(this.transform.position.x-3, this.transform.position.y, this.transform.position.z), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
			}
			// With closeToDoor already true, the new outgoing passenger skips the walk to the
			// door.
			pasOut.GetComponent<PassengerMover>().closeToDoor = true;
			guimoney.SendMessage("SavedPassenger");
			// Destroys the parent, which takes this object with it.
			Destroy(this.transform.parent.gameObject);
			GameObject.Find("AchievementCounter").SendMessage("DalsiZachranenej");
			
		}
	}
}
