/*
 * Shows the GUI_DoorOpen object whenever MetroCollider reports the train outside a station with
 * the Controller's door open and v above 0, and in that state keeps at most one delayed fall
 * pending. After the delay the state is rechecked with v above 25 before a corpse is spawned and
 * GUIMoney and AchievementCounter are messaged.
 */
using UnityEngine;
using System.Collections;

public class FallingPassengers : MonoBehaviour {
	GameObject metroCollider;
	GameObject doorL;
	GameObject metro;
	GameObject guimoney;
	public GameObject corpse;
	bool ableToFall = true;
	MetroCollider mcScript;
	Controller controller;
	GameObject guiDoorOpen;
	float guiDeadTimer;


	// Use this for initialization
	void Start () {
		guiDoorOpen = GameObject.Find("GUI_DoorOpen");
		metroCollider = GameObject.Find("MetroCollider");
		mcScript = metroCollider.GetComponent<MetroCollider>();
		metro = GameObject.Find ("Metro");
		controller = metro.GetComponent<Controller>();
		guimoney = GameObject.Find("GUIMoney");
	}
	
	// Update is called once per frame
	void Update () {
		if (mcScript.inStation == false && controller.doorOpened == true && controller.v > 0){
			guiDoorOpen.SetActive(true);
			if (ableToFall == true)
				StartCoroutine(Fall());
				
		}
		else
			guiDoorOpen.SetActive(false);
		
	}
	IEnumerator Fall(){

		ableToFall = false;
		// Integer overload: the wait is 3 or 4 seconds, because the upper bound is excluded.
		yield return new WaitForSeconds(Random.Range(3,5));
		if (mcScript.inStation == false && controller.doorOpened == true && controller.v > 25){
			// The corpse's z rotation is a whole degree from -180 to 179.
			Instantiate(corpse,new Vector3(transform.position.x - 0.5f,transform.position.y,0),Quaternion.Euler(new Vector3(0, 0,Random.Range(-180,180))));
			guimoney.SendMessage("DeadPassenger");
			GameObject.Find("AchievementCounter").SendMessage("DalsiMrtvej","vypadlej");

		}
		ableToFall = true;	
	}

}
