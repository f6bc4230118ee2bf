/*
 * Sizes this object's GUITexture once in Start, choosing the layout by object name and deriving
 * each rect from Screen.width so proportions hold across devices; Awake caches the component
 * first, and an unmatched name leaves the texture unchanged.
 */
using UnityEngine;

public class GUIAlign : MonoBehaviour {
	
	GUITexture myGUITexture;
	
	float finalWidth;
	float finalHeight;
	
	void Awake () {
		myGUITexture = gameObject.GetComponent<GUITexture>();
	}
	
	// Use this for initialization
	void Start () {
	
		if(this.name == "GUI_header"){
			finalWidth = Screen.width;
			finalHeight = finalWidth/100*13;
			
		    myGUITexture.pixelInset = new Rect (0,Screen.height - finalHeight, finalWidth, finalHeight);
		}
		else if (this.name == "GUI_header_subinfo"){
		
		    // For Screen.width 1000: 510 wide, 510*13/51 = 130 tall, and x = 245 to centre it.
		    finalWidth = Screen.width*51/100;
			finalHeight = finalWidth*13/51;
		
		    myGUITexture.pixelInset = new Rect ((Screen.width - finalWidth)/2, Screen.height - finalHeight, finalWidth, finalHeight);
		}
		else if (this.name == "GUI_pauseButton"){
			// Integer division: 1000/7 gives 142.
			finalWidth = Screen.width/7;
			finalHeight = finalWidth;
			
			myGUITexture.pixelInset = new Rect (Screen.width*1/21,Screen.width*1/21,finalWidth, finalHeight);
		}
		else if (this.name == "GUI_DoorOpen"){
			finalWidth = Screen.width/4;
			finalHeight = finalWidth * 25/45;
			
			myGUITexture.pixelInset = new Rect (0,Screen.height - Screen.width*28/100,finalWidth, finalHeight);
		}	
	}
	
}
