/*
 * Sets up Google Play Games, fits the orthographic camera to the screen, then fades in the menu
 * buttons exactly once: either when cameraIsDown is set from outside, or on the first touch or
 * key, which also cuts the camera animation short. Showing the buttons may sign the user in, and
 * it asks the AdManager object for an interstitial.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections;

public class CameraMenu : MonoBehaviour 
{
	float aspectRatio;
	public bool cameraIsDown = false;//zajišťuje, aby se objevily všechna tlačítka, tedy aby došla na příkaz ke spuštění animace všech tlačítek
	public bool cameraIsDownCalled = false;//true pokud už příkaz běžel
	private void Awake()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		// Activate the Google Play Games platform
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
	}
	
	void Start()
	{
		aspectRatio = GetComponent<Camera>().aspect;
		// A half-height of 1/aspect keeps the visible width at 2 world units; for 16:9, aspect
		// 1.78 gives size 0.5625 and half-width 0.5625 × 1.78 = 1.
		GetComponent<Camera>().orthographicSize=1f/aspectRatio;
	}
	void Update () 
	{
		if(cameraIsDown == true && cameraIsDownCalled == false)
		{
			CameraIsDown();
			cameraIsDownCalled = true;
		}
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			GameObject.Find ("AdManager").SendMessage ("ShowIntersitial");
			Application.Quit ();
		}
		if (((Input.touches.Length > 0)||(Input.anyKey))) 
		{
			if(cameraIsDownCalled == false)
			{
				// Stopping the Animator first keeps it from overwriting the final position set
				// below.
				GetComponent<Animator>().enabled = false;
				CameraIsDown ();
				cameraIsDownCalled = true;
				transform.position = new Vector3 (0.0f, -0.53f, -10.0f);
			}
		}
	}
	void CameraIsDown()
	{
		// GetInt returns 0 for a missing key, so with no saved value the Continue button gets the
		// alphaeffectLite trigger.
		if (PlayerPrefs.GetInt ("RozehranaHra") == 0) 
		{
			GameObject.Find ("Continue").GetComponent<Animator> ().SetTrigger("alphaeffectLite");
		} else 
		{
			GameObject.Find ("Continue").GetComponent<Animator> ().SetTrigger("alphaeffect");	
		}
		GameObject.Find ("NewGame").GetComponent<Animator> ().SetTrigger("alphaeffect");	
		GameObject.Find ("More").GetComponent<Animator> ().SetTrigger("alphaeffect");
		GameObject.Find ("Cities").GetComponent<Animator> ().SetTrigger("alphaeffect");	
		GameObject.Find ("SoundSwitch").GetComponent<Animator>().SetTrigger("alphaeffect");
		GameObject.Find("Achievements").GetComponent<Animator>().SetTrigger("alphaeffect");
		GameObject.Find ("Leaderboards").GetComponent<Animator> ().SetTrigger("alphaeffect");
		// Success clears AuthenticateInMenu and failure sets DontUseGameServices, so either way
		// this sign-in is not tried again on later menu visits.
		if(PlayerPrefs.GetInt("DontUseGameServices") == 0 && PlayerPrefs.GetInt("AuthenticateInMenu") == 1)
		{
			Social.localUser.Authenticate((bool success) => 
			{
				if (success) 
				{
					PlayerPrefs.SetInt("Authenticated", 1);
					PlayerPrefs.SetInt("AuthenticateInMenu", 0);
				} 
				else 
				{
					PlayerPrefs.SetInt("DontUseGameServices", 1);
				}
			});
		}
		StartCoroutine ("ShowInterstitial");
		
	}
	
	IEnumerator ShowInterstitial()
	{
		GameObject.Find ("AdManager").SendMessage ("ShowIntersitial");
		yield return new WaitForSeconds(0.1f);
		GameObject.Find ("AdManager").SendMessage ("ShouldShowInterstitial");
	}
}
