/*
 * Lays out the end-of-level stats panel and fills it in. Start positions each object by its name:
 * a background square 0.8 screen widths across, left-hand labels and right-hand values in rows
 * spaced by screen width, and a continue button. MapEnd copies the counters from MoneyScript, has
 * GUIMoney save, writes the texts, reports the score to a per-city leaderboard and triggers the
 * down animation. AnimateUp triggers the up animation and then picks the next scene from
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GUIStats : MonoBehaviour {
	
	int nopeople;
	int time;
	int nomissed;
	int events;
	int nodeaths;
	int total;
	
	/// <summary>
	/// Public; MapEnd sets it to true and nothing in this class clears it.
	/// </summary>
	public bool statsShown;
	string currentCity;

	// Use this for initialization
	void Start () {
	
		if (this.name == "GUI_stats_bck"){
			// The inset offsets are minus half the size, so the square is centred on the object's
			// position; for width 1000 the rect is (-400, -400, 800, 800).
			GetComponent<GUITexture>().pixelInset = new Rect (Screen.width *-0.4f, Screen.width *-0.4f, Screen.width*0.8f, Screen.width*0.8f);
		}
		else if (this.name == "City"){
			GetComponent<GUIText>().fontSize = Screen.width /18;
			GetComponent<GUIText>().pixelOffset = new Vector2(0, Screen.width*0.4f*0.8f);
		}
		else if (this.name == "People:"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			// Rows use fractions of the half-width 0.4w: labels at x = -0.34w, values at +0.34w,
			// with y from 0.16w down to -0.28w for Total; width 1000 puts People at (-340, 160).
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*-0.4f*0.85f, Screen.width*0.4f*0.4f);
		}
		else if (this.name == "Time:"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*-0.4f*0.85f, Screen.width*0.4f*0.2f);
		}
		else if (this.name == "Missed:"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*-0.4f*0.85f, Screen.width*0.4f*0);
		}
		else if (this.name == "Events:"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*-0.4f*0.85f, Screen.width*0.4f*-0.2f);
		}
		else if (this.name == "Deaths:"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*-0.4f*0.85f, Screen.width*0.4f*-0.4f);
		}
		else if (this.name == "Total:"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*-0.4f*0.85f, Screen.width*0.4f* -0.7f);
		}
		else if (this.name == "people"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*0.4f*0.85f, Screen.width*0.4f*0.4f);
		}
		else if (this.name == "time"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*0.4f*0.85f, Screen.width*0.4f*0.2f);
		}
		else if (this.name == "missed"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*0.4f*0.85f, Screen.width*0.4f*0);
		}
		else if (this.name == "events"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*0.4f*0.85f, Screen.width*0.4f*-0.2f);
		}
		else if (this.name == "deaths"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*0.4f*0.85f, Screen.width*0.4f*-0.4f);
		}
		else if (this.name == "total"){
			GetComponent<GUIText>().fontSize = Screen.width/24;
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width*0.4f*0.85f, Screen.width*0.4f* -0.7f);
		}
		
		else if(this.name == "Continue_stats"){
			// The height keeps an 11:43 ratio to the 0.7w width; x is centred on width while y is
			// taken from screen height.
			GetComponent<GUITexture>().pixelInset = new Rect (Screen.width *-0.35f, Screen.height*-0.425f, Screen.width*0.7f, Screen.width*0.7f * 11/43);
		}
			
		
		
	}
	
	void MapEnd () {
		statsShown = true;
		
		
		currentCity = PlayerPrefs.GetString("playedCity");
		
		MoneyScript moneyScript = GameObject.Find("GUIMoney").GetComponent<MoneyScript>();
		
		nopeople = moneyScript.nopeople;
		time = moneyScript.time;
		nomissed = moneyScript.nomissed;
		events = moneyScript.events;
		nodeaths = moneyScript.nodeaths;
		
		GameObject.Find("GUIMoney").SendMessage("SaveMoney");
		
		GameObject.Find("City").GetComponent<GUIText>().text = currentCity;
		GameObject.Find("people").GetComponent<GUIText>().text = nopeople+"x 2~";
		GameObject.Find("time").GetComponent<GUIText>().text = "-"+time+"~";
		GameObject.Find("missed").GetComponent<GUIText>().text = nomissed+"x -30~";
		GameObject.Find("events").GetComponent<GUIText>().text = events+"~";
		GameObject.Find("deaths").GetComponent<GUIText>().text = nodeaths+"x -100~";
		// Same sum as finalpoints: 40 people, time 15, 1 missed, events 20 and 0 deaths give 80 -
		// 15 - 30 + 20 = 55; only a negative total turns the text red.
		if ((nopeople*2 - time - nomissed*30 + events - nodeaths*100) < 0)
			GameObject.Find("total").GetComponent<GUIText>().color = Color.red;
		int finalpoints = (nopeople*2 - time - nomissed*30 + events - nodeaths*100);
		GameObject.Find("total").GetComponent<GUIText>().text = finalpoints+"~";
		
		// Leaderboards
		// Leaderboard value is points per 1000 seconds of level time, so faster runs rank higher;
		// 90 points in 60 s gives 1500.
		float points = finalpoints*1000f/Time.timeSinceLevelLoad;
		// FloorToInt rounds down, so -12.5 is reported as -13.
		int reportScore = Mathf.FloorToInt(points);
		
		// Any other city name reports nothing, and each callback ignores the success flag.
		if(currentCity == "Prague")
			Social.ReportScore(reportScore, "LEADERBOARD_ID_PRAGUE", (bool success) => {
			});
		else if (currentCity == "Paris")
			Social.ReportScore(reportScore, "LEADERBOARD_ID_PARIS", (bool success) => {
			});
		
		else if (currentCity == "London")
			Social.ReportScore(reportScore, "LEADERBOARD_ID_LONDON", (bool success) => {
			});
		
		else if (currentCity == "New York")
			Social.ReportScore(reportScore, "LEADERBOARD_ID_NEW_YORK", (bool success) => {
			});
		
		else if (currentCity == "Moscow")
			Social.ReportScore(reportScore, "LEADERBOARD_ID_MOSCOW", (bool success) => {
			});
		
		GetComponent<Animator> ().SetTrigger ("down");
		GameObject.Find("MainCamera").SendMessage ("StopFollowing");
		
	}
	
	IEnumerator AnimateUp(){
	
		GetComponent<Animator>().SetTrigger ("up");
		
		// WaitForSeconds uses scaled time, so this wait cannot finish while Time.timeScale is 0.
		yield return new WaitForSeconds (1);
		
		GameObject.Find("AdManager").SendMessage("ShowAd");
		// GetInt returns 0 for a missing key, so when notCampaign is unset the campaign branches
		// run.
		if (PlayerPrefs.GetInt("notCampaign") == 1)
			Application.LoadLevel("cities");
		else if (PlayerPrefs.GetInt("money") < 0 ){
			Application.LoadLevel("Fired");
			// These two writes still execute after the load call, within this same step.
			PlayerPrefs.SetString("currentCity","Prague");
			PlayerPrefs.SetInt("RozehranaHra",0);
		}
		
		else{
			Application.LoadLevel("Pregame");	
			
		}
	}

}
