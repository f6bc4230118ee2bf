/*
 * Slides a subinfo panel and its text between two heights whenever a message handler sets a 4 s
 * timer and new text. While the timer runs, i falls from 1 to 0 at 4 per second, a quarter-second
 * slide; once it expires, i climbs back to 1 and the people and deaths tallies reset.
 */
using UnityEngine;

public class GUIHeader_subinfo : MonoBehaviour {
	
	GUITexture subinfo;
	GUIText subinfoText;
	
	float finalHeight;
	float finalWidth;
	
	float minPosition;
	float maxPosition;
	
	float minPositionText;
	float maxPositionText;
	
	bool moveUp;
	bool moveDown;
	/// <summary>
	/// Lerp factor: at 1 the panel's top meets the screen top, at 0 it sits one panel height lower.
	/// </summary>
	float i = 1;
	
	float timer;
	int people;
	int deaths;
	
	// Use this for initialization
	void Start () {
		subinfo = gameObject.GetComponent<GUITexture>();
		subinfoText = transform.FindChild("Subinfo_text").GetComponent<GUIText>();
		
		subinfoText.fontSize = Screen.width/25;

		finalWidth = Screen.width*51/100;
		finalHeight = finalWidth*13/51;
				
		minPosition = Screen.height - (2f*finalHeight);
		maxPosition = Screen.height - (finalHeight);
		
		minPositionText = Screen.height - (1.5f*finalHeight);
		maxPositionText = Screen.height - (0.5f*finalHeight);
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > 0){
			timer -= Time.deltaTime;
		
			if(i > 0){
				moveDown = true;
				i -= 4f*Time.deltaTime;
			}
			else{
				moveDown = false;
			}
		}
		else
			if(i < 1){
				moveUp = true;
				i += 4f*Time.deltaTime;
			}
			else{
				moveUp = false;
				people = 0;
				deaths = 0;
			}
		
		// Rects are rewritten only while moving; Mathf.Lerp clamps i, so a small overshoot past 0
		// or 1 still lands exactly on the end position.
		if(moveDown || moveUp){
			subinfo.pixelInset = new Rect((Screen.width - finalWidth)/2,Mathf.Lerp(minPosition, maxPosition,i),finalWidth, finalHeight);
			subinfoText.pixelOffset = new Vector2(Screen.width/2 , Mathf.Lerp(minPositionText, maxPositionText,i));
		}
	}
	
	void AddPassenger(){
		timer = 4f;
		// Tallies build up until the panel is fully back at i = 1: two calls within that time show
		// +4.
		people += 2;
		subinfoText.text = "People:+"+people+"~";
	}
	
	void SubtractTime(int amountOfTime){
		timer = 4f;
		
		if (amountOfTime == 0){
			subinfoText.text = "Perfect time!";
			GameObject.Find("AchievementCounter").SendMessage("PerfectTime");
		}
		else
			subinfoText.text = "Time:-"+amountOfTime+"~";
	}
	
	void DeadPassenger(){
		timer = 4f;
		deaths += 100;
		subinfoText.text = "Deaths:-"+deaths+"~";
	}
	
	void Event(int amountOfMoney){
		timer = 4f;
		subinfoText.text = "Event:+"+amountOfMoney+"~";
	}
	void StationMissed(){
		timer = 4f;
		subinfoText.text = "Missed:-30~";
	}
}
