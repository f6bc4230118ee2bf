/*
 * Draws a vertical line of up to 11 dots joined by segments, and moves a highlight along it as
 * stations are entered and left. Start scales sizes from a 720-pixel reference height and counts
 * the objects tagged station. It enables that many dot-and-segment pairs, then shifts every tagged
 * dot and segment down one spacing per extra station. EnterStation and ExitStation then run a
 * small state machine kept in currentPlace: entering lights the next dot and leaving lights the
 * segment after it, so the two calls must alternate.
 */
using UnityEngine;

public class GUI_line : MonoBehaviour 
{
	private int numberOfStations;
	private float rozdilDvouTecek;
	private float textureSize;
	private float posunuti;
	/// <summary>
	/// Reference screen height; every pixel size and offset below is multiplied by Screen.height
	/// divided by this value.
	/// </summary>
	private float defaultScreenHeight = 720.0f;
	private float xPos;
	private float yPos;
	/// <summary>
	/// Total dot count, matching the eleven dot and segment pairs handled by name below; it is only
	/// used to compute the starting offset.
	/// </summary>
	private int celkovyPocetTecek = 11;
	private GameObject[] guiLineDots;
	private GameObject[] guiLineLines;
	public Texture currentDot;
	public Texture currentLine;
	public Texture otherDot;
	public Texture otherLine;
	/// <summary>
	/// Name of the highlighted dot or segment; null until the first EnterStation call.
	/// </summary>
	private string currentPlace;
	/// <summary>
	/// Station from the last EnterStation call, used to ignore a repeated entry into the same
	/// station.
	/// </summary>
	private GameObject lastStation;
	// Use this for initialization
	void Start () 
	{
		// On a 1080-pixel-high screen the scale is 1080/720 = 1.5, giving 39-pixel spacing and
		// 43.5-pixel dots.
		rozdilDvouTecek = 26.0f * (Screen.height / defaultScreenHeight);
		textureSize = 29.0f * (Screen.height / defaultScreenHeight);
		// Integer division happens before conversion, so a 1920-pixel width gives 91, not 91.43.
		xPos = (Screen.width * 1) / 21;
		// Starting offset for a full line is ten spacings plus half of the 720 − 549 pixels left
		// over, scaled; at 720 pixels this is 260 + 85.5 = 345.5.
		posunuti = (rozdilDvouTecek * (celkovyPocetTecek - 1)) + ((defaultScreenHeight - 549.0f) / 2.0f ) * (Screen.height / defaultScreenHeight); 
		guiLineDots = GameObject.FindGameObjectsWithTag("GUI_line_dot");
		guiLineLines = GameObject.FindGameObjectsWithTag("GUI_line_line");
		// Only the count is kept; with more than 11 stations the line still shows 11 dots.
		numberOfStations = GameObject.FindGameObjectsWithTag("station").Length;
		DisplayCorrectLine();
	}
	/// <summary>
	/// Enables pairs 2 to n for n stations, capped at 11, and lowers posunuti by one spacing per
	/// enabled pair; at 720 pixels with 4 stations it ends at 345.5 − 3 × 26 = 267.5. Dot 1 is
	/// never touched here, and with 0 or 1 station nothing is enabled.
	/// </summary>
	void DisplayCorrectLine()
	{
		if(numberOfStations > 1)
		{
			GameObject.Find("GUI_line_dot2").GetComponent<GUITexture>().enabled = true;
			GameObject.Find("GUI_line_line2").GetComponent<GUITexture>().enabled = true;
			posunuti = posunuti - rozdilDvouTecek;
			if(numberOfStations > 2)
			{
				GameObject.Find("GUI_line_dot3").GetComponent<GUITexture>().enabled = true;
				GameObject.Find("GUI_line_line3").GetComponent<GUITexture>().enabled = true;
				posunuti = posunuti - rozdilDvouTecek;
				if(numberOfStations > 3)
				{
					GameObject.Find("GUI_line_dot4").GetComponent<GUITexture>().enabled = true;
					GameObject.Find("GUI_line_line4").GetComponent<GUITexture>().enabled = true;
					posunuti = posunuti - rozdilDvouTecek;
					if(numberOfStations > 4)
					{
						GameObject.Find("GUI_line_dot5").GetComponent<GUITexture>().enabled = true;
						GameObject.Find("GUI_line_line5").GetComponent<GUITexture>().enabled = true;
						posunuti = posunuti - rozdilDvouTecek;
						if(numberOfStations > 5)
						{
							GameObject.Find("GUI_line_dot6").GetComponent<GUITexture>().enabled = true;
							GameObject.Find("GUI_line_line6").GetComponent<GUITexture>().enabled = true;
							posunuti = posunuti - rozdilDvouTecek;
							if(numberOfStations > 6)
							{
								GameObject.Find("GUI_line_dot7").GetComponent<GUITexture>().enabled = true;
								GameObject.Find("GUI_line_line7").GetComponent<GUITexture>().enabled = true;
								posunuti = posunuti - rozdilDvouTecek;
								if(numberOfStations > 7)
								{
									GameObject.Find("GUI_line_dot8").GetComponent<GUITexture>().enabled = true;
									GameObject.Find("GUI_line_line8").GetComponent<GUITexture>().enabled = true;
									posunuti = posunuti - rozdilDvouTecek;
									if(numberOfStations > 8)
									{
										GameObject.Find("GUI_line_dot9").GetComponent<GUITexture>().enabled = true;
										GameObject.Find("GUI_line_line9").GetComponent<GUITexture>().enabled = true;
										posunuti = posunuti - rozdilDvouTecek;
										if(numberOfStations > 9)
										{
											GameObject.Find("GUI_line_dot10").GetComponent<GUITexture>().enabled = true;
											GameObject.Find("GUI_line_line10").GetComponent<GUITexture>().enabled = true;
											posunuti = posunuti - rozdilDvouTecek;
											if(numberOfStations > 10)
											{
												GameObject.Find("GUI_line_dot11").GetComponent<GUITexture>().enabled = true;
												GameObject.Find("GUI_line_line11").GetComponent<GUITexture>().enabled = true;
												posunuti = posunuti - rozdilDvouTecek;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Every tagged dot and segment is moved, whether enabled or not. Each keeps its stored
		// inset y, scaled by the screen factor, plus posunuti, and gets textureSize as both width
		// and height. Because the stored y is read and overwritten, a second run would shift
		// everything again; Start calls this once.
		foreach(GameObject dot in guiLineDots)
		{
			yPos = posunuti + dot.GetComponent<GUITexture>().pixelInset.y * (Screen.height / defaultScreenHeight);		
			dot.GetComponent<GUITexture>().pixelInset = new Rect(xPos,yPos,textureSize,textureSize);
		}	
		foreach(GameObject line in guiLineLines)
		{
			// At 720 pixels with 4 stations, a segment whose inset y is 100 lands at 267.5 + 100 =
			// 367.5.
			yPos = posunuti + line.GetComponent<GUITexture>().pixelInset.y * (Screen.height / defaultScreenHeight);		
			line.GetComponent<GUITexture>().pixelInset = new Rect(xPos,yPos,textureSize,textureSize);					
		}	
	}
	/// <summary>
	/// Moves the highlight from segment k to dot k and restores segment k to otherLine, or lights
	/// dot 1 on the first call. If currentPlace already names a dot, because ExitStation was not
	/// called in between, nothing changes.
	/// </summary>
	void EnterStation(GameObject station)
	{
		// Entering the same station object twice in a row does nothing.
		if (lastStation!=station) 
		{
			if (currentPlace==null) 
			{
				GameObject.Find ("GUI_line_dot1").GetComponent<GUITexture> ().texture = currentDot;
				currentPlace = "GUI_line_dot1";
			} 
			else if (currentPlace=="GUI_line_line2") 
			{
				GameObject.Find ("GUI_line_dot2").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line2").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot2";
			} 
			else if (currentPlace=="GUI_line_line3") 
			{
				GameObject.Find ("GUI_line_dot3").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line3").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot3";
			} else 
			if (currentPlace=="GUI_line_line4") 
			{
				GameObject.Find ("GUI_line_dot4").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line4").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot4";
			} 
			else 
			if (currentPlace=="GUI_line_line5") 
			{
				GameObject.Find ("GUI_line_dot5").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line5").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot5";
			} 
			else 
			if (currentPlace=="GUI_line_line6") 
			{
				GameObject.Find ("GUI_line_dot6").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line6").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot6";
			} 
			else 
			if (currentPlace=="GUI_line_line7") 
			{
				GameObject.Find ("GUI_line_dot7").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line7").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot7";
			} 
			else 
			if (currentPlace=="GUI_line_line8") 
			{
				GameObject.Find ("GUI_line_dot8").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line8").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot8";
			} 
			else 
			if (currentPlace=="GUI_line_line9") 
			{
				GameObject.Find ("GUI_line_dot9").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line9").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot9";
			} 
			else 
			if (currentPlace=="GUI_line_line10") 
			{
				GameObject.Find ("GUI_line_dot10").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line10").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot10";
			} 
			else 
			if (currentPlace=="GUI_line_line11") 
			{
				GameObject.Find ("GUI_line_dot11").GetComponent<GUITexture> ().texture = currentDot;
				GameObject.Find ("GUI_line_line11").GetComponent<GUITexture> ().texture = otherLine;
				currentPlace = "GUI_line_dot11";
			}
		}
		// Recorded even when no step was taken, so only a different station can advance the
		// highlight.
		lastStation = station;
	}
	/// <summary>
	/// Moves the highlight from dot k to segment k + 1 and restores the dot to otherDot. From dot
	/// 11, from a segment, or before the first EnterStation, it does nothing. A full run goes null,
	/// dot1, line2, dot2, and so on to dot11.
	/// </summary>
	void ExitStation()
	{
		if (currentPlace=="GUI_line_dot1") 
		{
			GameObject.Find ("GUI_line_line2").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot1").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line2";
		}
		else
		if (currentPlace=="GUI_line_dot2") 
		{
			GameObject.Find ("GUI_line_line3").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot2").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line3";
		} 
		else 
		if (currentPlace=="GUI_line_dot3") 
		{
			GameObject.Find ("GUI_line_line4").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot3").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line4";
		} 
		else 
		if (currentPlace=="GUI_line_dot4") 
		{
			GameObject.Find ("GUI_line_line5").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot4").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line5";
		} 
		else 
		if (currentPlace=="GUI_line_dot5") 
		{
			GameObject.Find ("GUI_line_line6").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot5").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line6";
		} 
		else 
		if (currentPlace=="GUI_line_dot6") 
		{
			GameObject.Find ("GUI_line_line7").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot6").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line7";
		} 
		else 
		if (currentPlace=="GUI_line_dot7") 
		{
			GameObject.Find ("GUI_line_line8").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot7").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line8";
		} 
		else 
		if (currentPlace=="GUI_line_dot8") 
		{
			GameObject.Find ("GUI_line_line9").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot8").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line9";
		} 
		else 
		if (currentPlace=="GUI_line_dot9") 
		{
			GameObject.Find ("GUI_line_line10").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot9").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line10";
		} 
		else 
		if (currentPlace=="GUI_line_dot10") 
		{
			GameObject.Find ("GUI_line_line11").GetComponent<GUITexture> ().texture = currentLine;
			GameObject.Find ("GUI_line_dot10").GetComponent<GUITexture> ().texture = otherDot;
			currentPlace="GUI_line_line11";
		}
	}

}
