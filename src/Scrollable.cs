/*
 * Drags a horizontal strip of city tiles with the mouse, lets it coast after release, and clamps
 * it between x -8 and 0. The arrow objects are hidden at the matching end. OnMouseDown records
 * where on the strip the press fell and picks a city by 2-unit bands, using the unlock flags
 * CitiesUnlocker writes. OnMouseUp hands the last drag delta to the coast and, for a short tap on
 * an unlocked city, starts a game through Overlay.
 */
using UnityEngine;

public class Scrollable : MonoBehaviour {
	public bool anyInput;
	public float deltaX;
	public float artificalDeltaX;
	public float xPosScrollable;
	public string chosenItem;
	public Vector3 lastPosition;
	public Vector3 startPosition;
	public Vector3 finalPosition;
	public float inputDuration;

	private GameObject leftArrow;
	private GameObject rightArrow;

	void Start(){
		leftArrow = GameObject.Find ("arrow_left");
		rightArrow = GameObject.Find ("arrow_right");
	}
	
	void Update () {
		if (anyInput) {
			// Each frame moves the strip by the pointer's change in world x, so it tracks the
			// pointer exactly.
			deltaX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - lastPosition.x;
			transform.position += new Vector3(deltaX, 0, 0);
			lastPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} else {
			transform.position += new Vector3(artificalDeltaX, 0, 0);
		}

		if (transform.position.x >= 0) {
			transform.position = new Vector3 (0,transform.position.y, transform.position.z);
			leftArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
		}
		
		if (transform.position.x <= -8) {
			transform.position = new Vector3 (-8,transform.position.y, transform.position.z);
			rightArrow.SetActive(false);
		} else {
			rightArrow.SetActive(true);
		}

		if (artificalDeltaX != 0) {
			// Lerping at Time.deltaTime*5 scales the coast by 11/12 each frame at 60 fps, so a
			// fling dies off within about a second.
			artificalDeltaX = Mathf.Lerp(artificalDeltaX, 0, Time.deltaTime * 5);
		}

		inputDuration += Time.deltaTime;
	}

	void OnMouseDown() {
		anyInput = true;
		startPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		lastPosition = startPosition;
		// This is the press point relative to the strip's origin. With the strip at x=-4 and a
		// press at world x 0.5, the value is 4.5, which falls in the (3,5] band and picks London.
		// Values outside -1 to 9 leave chosenItem as it was.
		xPosScrollable = Camera.main.ScreenToWorldPoint (Input.mousePosition).x - transform.position.x;
		inputDuration = 0;
		
		if (-1 < xPosScrollable && xPosScrollable <= 1){
			if(PlayerPrefs.GetInt("PragueUnlocked") == 1){
				chosenItem = "Prague";
			}
			else{
				chosenItem = string.Empty;
			}
		}
		
		if (1 < xPosScrollable && xPosScrollable <= 3){
			if(PlayerPrefs.GetInt("ParisUnlocked") == 1){
				chosenItem = "Paris";
			}
			else{
				chosenItem = string.Empty;
			}
		}
		
		if (3 < xPosScrollable && xPosScrollable <= 5){
			if(PlayerPrefs.GetInt("LondonUnlocked") == 1){
				chosenItem = "London";
			}
			else{
				chosenItem = string.Empty;
			}
		}
		
		if (5 < xPosScrollable && xPosScrollable <= 7){
			if(PlayerPrefs.GetInt("NewYorkUnlocked") == 1){
				chosenItem = "New York";
			}
			else{
				chosenItem = string.Empty;
			}
		}
		
		if (7 < xPosScrollable && xPosScrollable <= 9){
			if(PlayerPrefs.GetInt("MoscowUnlocked") == 1){
				chosenItem = "Moscow";
			}
			else{
				chosenItem = string.Empty;
			}
		}
	}

	void OnMouseUp() {
		artificalDeltaX = deltaX;
		anyInput = false;
		finalPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// A tap is a release under 0.1 world units from the press and under 0.1 s long. A locked
		// tile leaves chosenItem empty, so its tap starts nothing.
		if (Vector3.Distance(startPosition, finalPosition) < 0.1f && inputDuration < 0.1f) {
			if (chosenItem != string.Empty) {
				PlayerPrefs.SetString ("playedCity", chosenItem);
				PlayerPrefs.SetInt ("notCampaign", 1);
				GameObject.Find ("AdManager").SendMessage ("HideAd");
				GameObject.Find ("Overlay").SendMessage ("OverlayAndRunNewGame", chosenItem);
			}
		}
	}
}
