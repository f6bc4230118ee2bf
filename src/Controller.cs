/*
 * Drives the train. While up or down is held (the W/S keys or the Up/Down touch textures), two
 * repeating invokes change speed v one unit per tick, and Update moves the object by v every
 * frame. On the object named Metro, Update also tests touches against GUITextures for doors,
 * pause, warning dismissal and stats. It sets the touchUp/touchDown flags that the invokes read.
 * Engine volume and pitch follow input and v, and other components read v.
 */
using UnityEngine;
using System.Collections;

public class Controller : MonoBehaviour
{
	/// <summary>
	/// This is the movement scale. At v=60 the object moves 60/100*40 = 24 units per second along
	/// its up axis.
	/// </summary>
	private float speed = 40.0f; //rychlost metra, kudy se kope :)
	private float minSpeed = -30.0f;
	private float increasePeriod = 0.04f;

	public float v; //rychlost
	private float maxSpeed;
	private float decreasePeriod;

	public float trepaniTimer;

	void Awake ()
	{
		//link to buttons
		up = GameObject.Find ("Up").GetComponent<GUITexture> ();
		down = GameObject.Find ("Down").GetComponent<GUITexture> ();
		openDoor = GameObject.Find ("OpenDoor").GetComponent<GUITexture> ();
		pauseButton = GameObject.Find ("GUI_pauseButton").GetComponent<GUITexture> ();
		warningTexture = GameObject.Find ("GUIWarning").GetComponent<GUITexture> ();
		continueStats = GameObject.Find ("Continue_stats").GetComponent<GUITexture> ();
		tutorial = GameObject.Find ("GUITutorial").GetComponent<GUITexture> ();
		
		//set sounds
		audioSource = GetComponent<AudioSource> ();

		//set upgrades
		if (PlayerPrefs.GetInt ("UMaxSpeed") == 1) {
			maxSpeed = 80.0f;
		} else {
			maxSpeed = 60.0f;
		}

		if (PlayerPrefs.GetInt ("UAccelBrakes") == 1) {
			// This is the braking period. At 0.04 s, braking from 60 to 0 takes 2.4 s; at 0.06 s
			// it takes 3.6 s. The periods are fixed when the invokes start below, so later changes
			// have no effect.
			decreasePeriod = 0.04f;
		} else {
			decreasePeriod = 0.06f;
		}

		InvokeRepeating ("IncreaseSpeed", 0.0f, increasePeriod);
		InvokeRepeating ("DecreaseSpeed", 0.0f, decreasePeriod);
	}

	void Update ()
	{
		transform.Translate (Vector2.up * v / 100 * Time.deltaTime * speed);

		if (v > 40) {
			if(trepaniTimer < 0){
				GameObject.Find("Vagons").GetComponent<Animator>().SetTrigger("trepat");
				// Integer Random.Range gives 2 to 5 seconds until the next rattle trigger. The
				// trigger fires only while v is above 40.
				trepaniTimer = Random.Range( 2, 6);
			}
			else{
				trepaniTimer -= Time.deltaTime;
			}
		}

		if (gameObject.name == "Metro") {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if(!GameObject.Find("GUI_stats_bck").GetComponent<GUIStats>().statsShown){
					GameObject.Find ("PauseMenu").SendMessage ("PauseGame");
				}
			}
			
			if (Input.GetKeyDown (KeyCode.D)) {
				if (ableToSwitchDoor) {
					ableToSwitchDoor = false;
					StartCoroutine ("DoorSwitch");
				}
			}
			if (Input.GetKeyUp (KeyCode.W) || Input.GetKeyUp (KeyCode.S)) {
				// Releasing W or S clears stopped. A train halted at zero by crossing it needs a
				// fresh press to move on.
				stopped = false;
			}
			
			if (Input.touches.Length > 0) {
				for (int touch = 0; touch < Input.touchCount; touch ++) {
					// Only the first matching button branch handles each touch. A warning tap on
					// Ended hides the warning, and after an explosion it returns to the menu.
					if (up.HitTest (Input.GetTouch (touch).position) && !gamePaused) {
						if (warningTexture.HitTest (Input.GetTouch (touch).position)) {
							if (Input.GetTouch (touch).phase == TouchPhase.Ended) {
								warningTexture.gameObject.SendMessage ("Hide");
								if (warningTexture.gameObject.GetComponent<GUIWarning> ().exploded) {																
									GameObject.Find ("AdManager").SendMessage("ShowAd");
									Application.LoadLevel ("menu");
									
									// RozehranaHra is saved as 0 when the stored money is
									// negative, and 1 otherwise.
									if (PlayerPrefs.GetInt ("money") < 0) {
										PlayerPrefs.SetInt ("RozehranaHra", 0);
									} else {
										PlayerPrefs.SetInt ("RozehranaHra", 1);
									}
								}
							}
						} else if (!tutorial.HitTest (Input.GetTouch (touch).position)) {
							// touchUp is set in any phase, but touchDown only before Ended. Both
							// stay set until the other button is touched or every touch is gone.
							touchUp = true;
							touchDown = false;
						}
					} else if (down.HitTest (Input.GetTouch (touch).position) & !gamePaused) {
						if (warningTexture.HitTest (Input.GetTouch (touch).position)) {
							if (Input.GetTouch (touch).phase == TouchPhase.Ended) {
								warningTexture.gameObject.SendMessage ("Hide");
								if (warningTexture.gameObject.GetComponent<GUIWarning> ().exploded) {
									Application.LoadLevel ("menu");
									GameObject.Find ("AdManager").SendMessage ("HideAd");
									if (PlayerPrefs.GetInt ("money") < 0) {
										PlayerPrefs.SetInt ("RozehranaHra", 0);
									} else {
										PlayerPrefs.SetInt ("RozehranaHra", 1);
									}
								}
							}
						} else if (!tutorial.HitTest (Input.GetTouch (touch).position)) {
							if (Input.GetTouch (touch).phase !=TouchPhase.Ended) {
								touchDown = true;
								touchUp = false;
							}
						}
					} else if (openDoor.HitTest (Input.GetTouch(touch).position) && ableToSwitchDoor & !gamePaused) {
						if (pauseButton.HitTest (Input.GetTouch (touch).position)) {
							if (Input.GetTouch (touch).phase == TouchPhase.Ended) {
								GameObject.Find ("PauseMenu").SendMessage ("PauseGame");
							}
						} else if (warningTexture.HitTest (Input.GetTouch (touch).position)) {
							if (Input.GetTouch (touch).phase == TouchPhase.Ended) {
								warningTexture.gameObject.SendMessage ("Hide");
								if (warningTexture.gameObject.GetComponent<GUIWarning> ().exploded) {
									Application.LoadLevel ("menu");
									GameObject.Find ("AdManager").SendMessage ("HideAd");	
										if (PlayerPrefs.GetInt ("money") < 0) {
											PlayerPrefs.SetInt ("RozehranaHra", 0);
										} else {
											PlayerPrefs.SetInt ("RozehranaHra", 1);
										}
									}
								}
							} else if (!tutorial.HitTest (Input.GetTouch (touch).position)) {
								if (Input.GetTouch (touch).phase == TouchPhase.Began && openDoor.gameObject.activeInHierarchy) {
									ableToSwitchDoor = false;
									StartCoroutine ("DoorSwitch");
								}
							}
					} else if (continueStats.HitTest (Input.GetTouch (touch).position)) {
						if (Input.GetTouch (touch).phase == TouchPhase.Ended) {
							GameObject.Find ("GUI_stats_bck").SendMessage ("AnimateUp");
						}
					}
				}
			} else {
				// With no touches at all, every touch flag clears, so lifting all fingers ends
				// speed changes.
				stopped = false;
				touchDown = false;
				touchUp = false;
			}
		}

		if (PlayerPrefs.GetInt ("soundIsOff") != 1) {
			if (!gamePaused) {
				if (v != 0) {
					if (touchUp || Input.GetKey (KeyCode.W) || touchDown || Input.GetKey (KeyCode.S)) {
						if(audioSource.volume < 0.8){
							// With volumeDelitel at 0.25, volume rises about 1 per second while
							// input is held, up to 0.8. Without input it falls 4 per second toward
							// 0.2.
							audioSource.volume += Time.deltaTime/(volumeDelitel*4);
						}
						if (v > 0) {
							audioSource.pitch = Mathf.Lerp(0.8f, 1.3f, v / maxSpeed);
						} else if (v < 0) {
							// v and minSpeed are both negative, so the ratio is positive. For
							// example, v=-15 gives 0.5 and a pitch of 0.95.
							audioSource.pitch = Mathf.Lerp(0.8f, 1.1f, v / minSpeed);
						}
					} else if (audioSource.volume > 0.2f) {
						audioSource.volume -= Time.deltaTime / volumeDelitel;
					}
				}
			} else {
				GetComponent<AudioSource> ().volume -= 0.05f;
			}
		}
	}

	void SwitchSound (bool gPaused)
	{
		gamePaused = gPaused;
		if (gamePaused) {
			lastVolume = audioSource.volume;
		} else {
			if (PlayerPrefs.GetInt ("soundIsOff") != 1) {
				audioSource.volume = lastVolume;
			}
		}
	}

	void IncreaseSpeed ()
	{
		// Speed moving toward zero always steps. Leaving zero needs ableToAccelerate. When a step
		// lands on 0, stopped is set and holds v there. For example, v=-1 steps to 0, and then
		// stopped becomes true.
		if (Input.GetKey (KeyCode.W) || touchUp) {
			if (v < maxSpeed && following) {
				if(!stopped){
					if (v < 0) {
						v ++;
					} else if (v >= 0 && ableToAccelerate) {
						v ++;
					}
					ableToBeStopped = true;
				}
				if(v == 0 && ableToBeStopped){
					stopped = true;
					ableToBeStopped = false;
				}
			}
		}
	}

	void DecreaseSpeed ()
	{
		if (Input.GetKey (KeyCode.S) || touchDown) {
			if (v > minSpeed && following) {
				if(!stopped){
					if (v > 0) {
						v --;
					} else if (v <= 0 && ableToAccelerate) {
						v --;
					}
					ableToBeStopped = true;
				}
				if(v == 0 && ableToBeStopped){
					ableToBeStopped = false;
					stopped = true;
				}
			}
		}
	}
	
	IEnumerator DoorSwitch ()
	{
		// ableToSwitchDoor stays false for the 1 s animation. Opening sets doorOpened only after
		// the wait, while closing clears it at once.
		if (!doorOpened) {
			GameObject.Find ("Vagons").GetComponent<Animator> ().SetTrigger ("openDoor");

			yield return new WaitForSeconds (1);
			
			doorOpened = true;
			ableToSwitchDoor = true;
		} else if (doorOpened) {
			GameObject.Find ("Vagons").GetComponent<Animator> ().SetTrigger ("closeDoor");
			doorOpened = false;

			yield return new WaitForSeconds (1);

			ableToSwitchDoor = true;
		}

	}

	/// <summary>
	/// With following false, neither invoke changes v again.
	/// </summary>
	void StopFollowing(){
		following = false;
		v = 0;
	}
	
	void AbilityToAccelerate(){
		// While ableToAccelerate is false, v can still return to zero but cannot leave it.
		if (ableToAccelerate) {
			ableToAccelerate = false;
		} else {
			ableToAccelerate = true;
		}
	}

	GUITexture up, down, openDoor, pauseButton, warningTexture, continueStats, tutorial;
	public bool ableToSwitchDoor = true;
	public bool doorOpened;
	public bool touchUp, touchDown;
	public bool stopped;
	public bool ableToBeStopped;
	private bool gamePaused;
	private bool following = true;
	private Vector3 touchPos;
	private RaycastHit hit;
	private Ray ray;
	private AudioSource audioSource;
	private float lastVolume;
	private float volumeDelitel = 0.25f;
	private bool ableToAccelerate = true;
}
