/*
 * Drives audio from controller.v. The object named Hukot follows it in volume and pitch, the one
 * named Tudum plays a periodic clip above 50, and pausing fades the volume.
 */
using UnityEngine;
using System.Collections;

public class SFXScript : MonoBehaviour {
	Controller controller;
	float speed;
	public AudioClip tudum;
	public bool gamePaused;
	bool ableToTudum = true;
	float volumeDelitel = 4;

	// Use this for initialization
	void Start () {
		controller = GameObject.Find("Metro").GetComponent<Controller>();
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("soundIsOff") != 1)
		{
			if(!gamePaused)
			{
				speed = Mathf.Ceil(controller.v);
				
				if(name == "Hukot")
				{
					// At speed 60: volume 0.3 + 60/120/4 = 0.425 and pitch 0.9 + 60/300 = 1.1.
					GetComponent<AudioSource>().volume = 0.3f + Mathf.Ceil(speed)/120/volumeDelitel;
					GetComponent<AudioSource>().pitch = 0.9f + Mathf.Ceil(speed)/300;
				}
				else if(name == "Tudum" && speed > 50 && ableToTudum)
				{
					StartCoroutine("Tudum");
				}
			}
			else{GetComponent<AudioSource>().volume -= 0.05f;}
		}
	}
	
	IEnumerator Tudum()
	{
		ableToTudum = false;
		// The interval shrinks with speed: 60 gives 2.5 s and 100 gives 1.5 s. Update keeps
		// changing speed during the wait, so the check above 30 uses the newer value.
		yield return new WaitForSeconds(2.5f * 60 / speed);
		if(speed > 30){
			GetComponent<AudioSource>().PlayOneShot(tudum, 1/volumeDelitel);
		}
		ableToTudum = true;
	}
}
