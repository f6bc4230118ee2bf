/*
 * Randomly plants a bomb on the train as it leaves a station, then runs a once-a-second countdown
 * during which the player must keep up speed. Update watches MetroCollider.inStation for a change
 * and may start BombTimer with InvokeRepeating. BombTimer either defuses the bomb when the
 * countdown runs out, or starts ExplodingProcess if Controller.v is under 50 once the grace ticks
 * are used up. Outcomes go out by SendMessage to the warning, money and achievement objects.
 */
using UnityEngine;
using System.Collections;

public class BombTerrorist : MonoBehaviour
{
	void Start ()
	{
		metroCollider = GameObject.Find ("MetroCollider");
		mcScript = metroCollider.GetComponent<MetroCollider> ();
		metro = GameObject.Find ("Metro");
		controller = metro.GetComponent<Controller> ();
		explosions = GameObject.FindGameObjectsWithTag ("Explosion");
		GUIBombTime = GameObject.Find ("GUIBombTime").GetComponent<GUIText> ();
		GUIMoney = GameObject.Find ("GUIMoney");
		smScript = metro.GetComponent<StationMissedScript> ();
	}

	void Update ()
	{
		if (inStationCopy != mcScript.inStation) {
			// This runs only on the frame inStation flips, because the copy is refreshed after
			// this check. Random.Range(0, 60) returns 0 to 59, so leaving a non-terminal station
			// where the train stopped arms the bomb with a 1-in-60 chance per departure.
			if (!mcScript.inStation && smScript.stoppedInStation && !mcScript.konecnaStanice && UnityEngine.Random.Range (0, 60) == 1) {
				print (smScript.stoppedInStation);
				timeToAccelerate = 6;
				// Integer Random.Range excludes its maximum, so the countdown lasts 15 to 19
				// seconds. The first tick runs at once, then one runs every second.
				timeLeft = UnityEngine.Random.Range (15, 20);
				GameObject.Find ("GUIWarning").SendMessage ("BombInTrain");
				InvokeRepeating ("BombTimer", 0.0f, 1.0f);
			}
		}

		inStationCopy = mcScript.inStation;
	}

	void BombTimer ()
	{
		if (timeLeft > 0) {
			GUIBombTime.pixelOffset = new Vector2(0.0f, Screen.height-1.5f*((Screen.width)*13/100));
			GUIBombTime.text = timeLeft.ToString ();
			timeLeft--;
			// The grace counter drops on every tick that does not explode. So ticks 1 to 6 always
			// pass, and from tick 7 any speed under 50 explodes the bomb. CancelInvoke then stops
			// further ticks.
			if (controller.v < 50 && timeToAccelerate <= 0) {
				StartCoroutine ("ExplodingProcess");
				CancelInvoke ();
			} else {
				timeToAccelerate--;
			}
		} else if (timeLeft <= 0) {
			// An x offset of 2000 moves the label off screen.
			GUIBombTime.pixelOffset = new Vector2(2000, 0);
			GameObject.Find ("GUIWarning").SendMessage ("BombDefused");
			GUIMoney.SendMessage("BombDefused");
			GameObject.Find ("AchievementCounter").SendMessage("Pyrotechnician");
			CancelInvoke ();
		}
	}

	IEnumerator ExplodingProcess ()
	{
		Camera.main.SendMessage ("Shake");
		foreach (GameObject explosion in explosions) {
			explosion.SendMessage ("Explode");
		}
		yield return new WaitForSeconds (2.0f);
		GameObject.Find ("GUIWarning").SendMessage ("BombExploded");
		GameObject.Find ("AchievementCounter").SendMessage("DalsiMrtvej", "bomba");
		GUIMoney.SendMessage("BombExploded");
	}

	public int timeToAccelerate;
	public int timeLeft;
	GameObject
		metroCollider,
		metro,
		GUIMoney;
	private GameObject[] explosions;
	MetroCollider mcScript;
	Controller controller;
	private bool inStationCopy;
	private GUIText GUIBombTime;

	private StationMissedScript smScript;
}
