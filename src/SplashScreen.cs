/*
 * Sets AuthenticateInMenu, shows a centred square 70% of screen width wide, then loads the menu
 * after 1.5 s.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		PlayerPrefs.SetInt("AuthenticateInMenu",1);
		
		// On a 1080×1920 screen the side is 756, inset x is 162 and y is (1920 − 756)/2 = 582.
		GetComponent<GUITexture>().pixelInset = new Rect(Screen.width * 0.15f, (Screen.height - Screen.width * 0.7f)/2, Screen.width * 0.7f, Screen.width * 0.7f);
		StartCoroutine ("SplashTimer");
	}
	IEnumerator SplashTimer()
	{
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel ("menu");
	}
}
