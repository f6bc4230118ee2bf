/*
 * Fades a black GUITexture in before loading a level, or out after a scene opens.
 * OverlayAndRunNewGame, sent by buttons, starts a fade-in that loads the level once overlayTime
 * passes 1, and objects named OverlayGame start by fading out.
 */
using UnityEngine;

public class OverlayScript : MonoBehaviour {
	
	public bool overlay;
	public bool manipulateWithOverlay;
	
	private float overlayTime;
	private float alpha;
	private string levelToRun;
	
	void Start () {
		if (this.name == "OverlayGame")
			manipulateWithOverlay = true;
	}
	
	void Update () {
		if (manipulateWithOverlay == true) {
			if (overlay==true) {
				if (overlayTime > 1) {
					if (levelToRun=="campaign") {
						if (PlayerPrefs.GetInt("reversedWay")==0) {
							Application.LoadLevel(PlayerPrefs.GetString("currentCity"));
						}
						else {
							Application.LoadLevel(PlayerPrefs.GetString("currentCity")+"_reversed");
						}
					}
					else {
						if (PlayerPrefs.GetInt("reversedWay")==0)
							Application.LoadLevel(levelToRun);
						else
							Application.LoadLevel(levelToRun+"_reversed");
					}				
					manipulateWithOverlay = false;
				}
				else {
					// overlayTime grows by five per second, so each fade takes about 0.2 s, for
					// example about 12 frames at 60 fps. Lerp clamps its input, so alpha stays
					// between 0 and 0.5.
					overlayTime += Time.deltaTime*5;
					alpha = Mathf.Lerp(0,0.5f,overlayTime);
					this.GetComponent<GUITexture>().color = new Color(0,0,0,alpha);
				}
			}
			else {
				if (overlayTime>1) {
					manipulateWithOverlay=false;
				}
				else {
					overlayTime += Time.deltaTime*5;
					alpha = Mathf.Lerp(0.5f,0,overlayTime);
					this.GetComponent<GUITexture>().color = new Color(0,0,0,alpha);
				}	
			}
		}
		else {
			overlayTime = 0;
		}
	}
	
	void OverlayAndRunNewGame(string levelName) {
		overlay = true;
		manipulateWithOverlay = true;
		levelToRun = levelName;
	}
	
}
