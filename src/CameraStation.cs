/*
 * Moves the camera with the train's station stops. When the train enters a station, the camera
 * pans toward it at a rate tied to Controller.v until it passes the station's x. When the train
 * leaves, it pans back until it passes the train's x. It also notices the train dropping below
 * bottomOfTheMap, then scrolls down with it and reports Explorer each frame. SetCameraToStation,
 * SetCameraToMetro, StopFollowing and Shake are reached by message name, and Start reports one
 * launch to AchievementCounter.
 */
using UnityEngine;
using System.Collections;

public class CameraStation : MonoBehaviour {

	void Start () 
	{
		metro = GameObject.Find ("Metro");
		contrScript = metro.GetComponent<Controller> ();
		// yDifference is measured once here, plus yOffset, and is reused for every later pan.
		yDifference = metro.transform.position.y - transform.position.y + yOffset;
		
		GameObject.Find ("AchievementCounter").SendMessage ("DalsiSpusteni");
	}
	
	void Update () 
	{
		if (stopFollowing || bottomOfTheMapBool) {
			// This uses the same v/100*40 scale as Controller's movement at speed 40, so the
			// camera keeps pace with the train.
			transform.Translate (Vector3.down * contrScript.v/100 * Time.deltaTime*40);
		}
		if (metroInStation) {
			if(!camInStation){
				if (transform.position.x < currentStationX){
					camInStation = true;
				}
				else {
					// The pan rate is (|v|+15)/180 of the offset per second. At v=0 that is 1/12
					// per second, and at v=45 it is 1/3, so the camera never stalls.
					transform.Translate ((new Vector3(xDifference, yDifference, 0))*(Mathf.Abs(contrScript.v)+15)/180*Time.deltaTime); 
				}
			}
		}
		else {
			if(camInStation){
				if(transform.position.x > metro.transform.position.x){
					camInStation = false;
				}
				else {
					transform.Translate ((new Vector3(-xDifference, -yDifference, 0))*(Mathf.Abs(contrScript.v)+15)/180*Time.deltaTime); 
				}
			}
		}

		if (metro.transform.position.y < bottomOfTheMap) {
			bottomOfTheMapBool = true;
			GameObject.Find("AchievementCounter").SendMessage("Explorer");
		}
		else {
			bottomOfTheMapBool = false;
		}
	}

	void SetCameraToStation (GameObject currentStation)
	{
		metroInStation = true;
		camInStation = false;

		xDifference = currentStation.transform.position.x - metro.transform.position.x;
		currentStationX = currentStation.transform.position.x;
	}

	void StopFollowing(){
		stopFollowing = true;
	}

	void SetCameraToMetro () 
	{
		metroInStation = false;
		camInStation = true;
	}

	IEnumerator Shake ()
	{
		float duration = 2.0f;
		float elapsed = 0.0f;
		float magnitude = 0.5f;
		// Each frame's offset is taken off before the next is put on, so the camera keeps moving
		// with the train and its own pan while it shakes.
		Vector3 shakeOffset = new Vector3(0, 0, 0);

		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;                          
			
			float percentComplete = elapsed / duration;         
			// The damper stays at 1 for the first 75 percent of the shake, then falls linearly. At
			// 1.5 s it is 4*0.75-3=0, giving 1, and at 1.75 s it gives 0.5.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = UnityEngine.Random.value * 2.0f - 1.0f;
			float y = UnityEngine.Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			Camera.main.transform.position += new Vector3(x, y, 0) - shakeOffset;
			shakeOffset = new Vector3(x, y, 0);
			
			yield return null;
		}

		// Takes off the last offset; other camera movement made during the shake stays.
		Camera.main.transform.position -= shakeOffset;
	}

	public float xDifference;
	public float yDifference;
	public float currentStationX;
	public bool metroInStation;
	public bool camInStation;
	public bool stopFollowing;
	public bool bottomOfTheMapBool;
	public float yOffset;
	public float bottomOfTheMap;
	private Controller contrScript;
	private GameObject metro;
}
