/*
 * Slides a station-name banner, a background texture with its text, up from below the screen and
 * back down, driven by a progress value i that Update moves between 0 and 1. Animate sets a font
 * scale and keeps the banner shown for 5 seconds; Display only changes the text.
 */
using UnityEngine;
using System.Collections;

public class GuiStation : MonoBehaviour 
{
	private GUIText stationNameText;
	private GUITexture stationName;
	private float texWidth;
	private float texHeight;
	public bool displayed = false;
	private float maxPosition;
	private float minPosition;
	private float minPositionText;
	private float maxPositionText;
	private int fontSize;
	public float i = 0;
	// Use this for initialization
	void Start () 
	{
		stationName = GameObject.Find ("GUI_StationName_Background").GetComponent<GUITexture>();
		stationNameText = GameObject.Find ("GUIStation").GetComponent<GUIText>();
		// Integer division: a 1280-pixel width gives a 182 by 910 banner, placed 304 pixels from
		// the left.
		texHeight = Screen.width / 7;
		texWidth = texHeight * 5;
		maxPosition = Screen.width * 1 / 21;
		// The hidden position puts the banner's top at the bottom edge, fully off screen.
		minPosition = -texHeight;
		maxPositionText = maxPosition + texHeight/2;
		minPositionText = minPosition + texHeight/2;
		stationName.pixelInset = new Rect(Screen.width * 5/21,-texHeight,texWidth,texHeight);
		stationNameText.pixelOffset = new Vector2(Screen.width * 5/21 + texWidth/2,minPositionText);
		stationNameText.fontSize = Screen.width * 1/22;
		fontSize = stationNameText.fontSize;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (displayed == true) 
		{
			if(i >= 1)
			{
			}
			else
			{
				// At 5 per second a full slide takes 0.2 s; i may overshoot 1 here or drop below 0
				// when hiding, which Mathf.Lerp clamps.
				i = i + (5 * Time.deltaTime);
				stationName.pixelInset = new Rect (Screen.width * 5/21, Mathf.Lerp (minPosition, maxPosition, i), texWidth, texHeight);
				stationNameText.pixelOffset = new Vector2 (Screen.width * 5/21 + texWidth/2, Mathf.Lerp (minPositionText, maxPositionText, i));
			}
		}
		else 
		{	
			if (i > 0)
			{
				i = i - (5 * Time.deltaTime);
				stationName.pixelInset = new Rect (Screen.width * 5/21, Mathf.Lerp (minPosition, maxPosition, i), texWidth, texHeight);
				stationNameText.pixelOffset = new Vector2 (Screen.width * 5/21 + texWidth/2, Mathf.Lerp (minPositionText, maxPositionText, i));
			}
		}
	}
	
	void Display(string stationName)
	{
		stationNameText.text = stationName;
	}
	IEnumerator Animate(float ratio)
	{
		stationNameText.fontSize = Mathf.FloorToInt (fontSize*ratio);
		displayed = true;
		yield return new WaitForSeconds(5.0f);
		displayed = false;
	}
	void HideImmediately()
	{
		// Resets only the positions, not i or displayed, so a later frame may move the banner
		// again.
		stationNameText.pixelOffset = new Vector2 (Screen.width * 5/21 + texWidth/2, minPositionText);
		stationName.pixelInset = new Rect (Screen.width * 5/21,-texHeight,texWidth,texHeight);
	}
}
