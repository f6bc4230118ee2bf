/*
 * In Start, sets this GUIText's font size, and for some names its pixel offset, by object name and
 * scaled from Screen.width; Awake caches the component.
 */
using UnityEngine;

public class GUITextAlign : MonoBehaviour {
	
	GUIText myGUIText;
	int textSize;
	float y;
	
	void Awake () {
		myGUIText = gameObject.GetComponent<GUIText>();
	}
	
	// Use this for initialization
	void Start () {
		
		if(this.name == "GUIMoney" || this.name == "GUISpeed" || this.name == "GUITime"){
			
			textSize = Screen.width/19;
			// For width 1000 the size is 52, so y = Screen.height - 102, near the top edge.
			y = Screen.height - ( Screen.width /20 + textSize);
			
			myGUIText.fontSize = textSize;
			myGUIText.pixelOffset = new Vector2(0, y);
			
		}
		if(this.name == "GUIBombTime"){
			
			textSize = Screen.width/19;
			
			myGUIText.fontSize = textSize;
		}
		if(this.name == "GUIStation"){
			
			textSize = Screen.width*60/720;
			
			myGUIText.fontSize = textSize;
			myGUIText.pixelOffset = new Vector2(Screen.width/2, 0);
			
		}
		
		
		
		
	}
	
}
