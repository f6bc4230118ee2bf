/*
 * Sizes the camera to the screen, sends AdManager its interstitial messages and returns to the
 * menu scene on Escape.
 */
using UnityEngine;
using System.Collections;

public class CameraPregame : MonoBehaviour {
	float aspectRatio;

	void Start () {
		aspectRatio = GetComponent<Camera>().aspect;
		// Orthographic size 1/aspect keeps the view two units wide: aspect 2 gives size 0.5, and
		// half-width 0.5 × 2 = 1.
		GetComponent<Camera>().orthographicSize = 1 / aspectRatio;

		StartCoroutine ("ShowInterstitial");
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menu");
		}
	}

	IEnumerator ShowInterstitial()
	{
		GameObject.Find("AdManager").SendMessage ("ShowIntersitial");
		yield return new WaitForSeconds (0.1f);
		GameObject.Find("AdManager").SendMessage ("ShouldShowInterstitial");
	}
}
