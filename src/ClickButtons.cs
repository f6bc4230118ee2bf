/*
 * Drives menu, pause-menu and popup buttons, choosing behaviour by the GameObject's name. Start
 * reads PlayerPrefs flags to set each button's first look, and it preloads an interstitial for the
 * pause menu's main-menu button. Pressing shows the touched sprite or GUI texture. Releasing
 * restores it and runs the action for that name, such as loading scenes, resetting saved progress,
 * toggling sound, or signing in to Google Play Games. Other objects are reached through
 * GameObject.Find and SendMessage, so AdManager, Overlay and PauseMenu must exist in any scene
 * where their buttons are used.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;

public class ClickButtons : MonoBehaviour {
	
	/// <summary>
	/// Pressed look, also kept as the unavailable look while signed out, with no saved game, or
	/// with sound off.
	/// </summary>
	public Sprite	touchedSprite;
	public Texture	touchedGUI;
	/// <summary>
	/// Captured in Start together with startingSprite, so release can restore the look the button
	/// had when the scene loaded.
	/// </summary>
	private Texture	startingGUI;
    public bool soundIsOff;
	private Sprite startingSprite;
	private InterstitialAd interstitial;
	public bool isClicked;
	
	void Start() {
		
		//    Menu
		
		if (this.name=="Continue" && PlayerPrefs.GetInt("RozehranaHra")==0)
			this.GetComponent<SpriteRenderer>().sprite=touchedSprite;
		
		if (this.GetComponent<SpriteRenderer>() != null) {
			startingSprite = this.GetComponent<SpriteRenderer>().sprite;
		}
		else {
			if (this.GetComponent<GUITexture>() != null) {
				startingGUI = this.GetComponent<GUITexture>().texture;
			}
		}
		
		
		//    PauseMenu
		if (PlayerPrefs.GetInt("soundIsOff")==1) {
			if (this.name=="SoundSwitch"||this.name=="pausemenu_soundSwitch"){
				soundIsOff=true;
				this.GetComponent<SpriteRenderer>().sprite=touchedSprite;
			}
		}
		else
			soundIsOff=false;
		
		
		// This is set after the capture above, so startingSprite still holds the normal look of
		// these game-services buttons for Authenticate to restore after sign-in.
		if (this.gameObject.name=="SignInOut"&& PlayerPrefs.GetInt("Authenticated")==0) {
			this.GetComponent<SpriteRenderer>().sprite=touchedSprite;
		}
		
		if (this.gameObject.name=="Achievements"||this.gameObject.name=="Leaderboards") {
			if (PlayerPrefs.GetInt("Authenticated")==0) {
				this.GetComponent<SpriteRenderer>().sprite=touchedSprite;
			}
		}
		
		// The ad is requested at scene start so it can finish loading before release, and it is
		// shown only if loading has completed.
		if (this.name=="pausemenu_mainMenu" && PlayerPrefs.GetInt("AdsHidden")==0) {
		    interstitial=new InterstitialAd("YOUR_AD_UNIT_ID");
			AdRequest request = new AdRequest.Builder().Build();
	        interstitial.LoadAd(request);			
		}
			
		if ( this.name == "more_HideAds" && PlayerPrefs.GetInt("AdsHidden")==1) {
			Destroy( this.gameObject );
		}
	}

    void OnMouseDown()
    {
        isClicked = true;
	    // SoundSwitch is left alone on press because SwitchSound sets its sprite on release.
	    if (this.name != "SoundSwitch") {
	    	if (this.GetComponent<SpriteRenderer>() != null) {
	    		this.GetComponent<SpriteRenderer>().sprite = touchedSprite;
	    	}
	    	else { 
		    	if (this.GetComponent<GUITexture>() != null) {
		  		this.GetComponent<GUITexture>().texture = touchedGUI;
		    	}
	    	}
	    }
    }
	
    void OnMouseUp()
    {
	    isClicked = false;
	    if (this.name != "SoundSwitch" && this.name != "pausemenu_soundSwitch") {	    		
		    if (this.GetComponent<SpriteRenderer>() != null) {
				// While signed out these three keep the touched sprite after release; Authenticate
				// restores them on success.
				if (this.gameObject.name=="Leaderboards"||this.gameObject.name=="Achievements"||this.gameObject.name=="SignInOut"){
					if (PlayerPrefs.GetInt("Authenticated")==1)
		    			setStartingSprite();
				}
				else{
					setStartingSprite();
				}
		    }
		    else {
			    if (this.GetComponent<GUITexture>() != null) {
					this.GetComponent<GUITexture>().texture=startingGUI;
			    }
		    }
		}
		else {			
			SwitchSound();
		}		
		
		// DeleteAll clears all saved progress, including RozehranaHra, but these seven values are
		// read first and written back, so settings, sign-in state and counters survive.
		// currentCity becomes Prague and is copied to playedCity before the overlay loads that
		// city.
		if (this.name == "NewGame") {
			PlayerPrefs.SetInt("reversedWay",0);
			int sound = PlayerPrefs.GetInt("soundIsOff");
			int plays = PlayerPrefs.GetInt("numberOfPlays");
			int prvni = PlayerPrefs.GetInt("nePrvniSebevrah");
			int adsHidden = PlayerPrefs.GetInt("AdsHidden");
			int authenticated = PlayerPrefs.GetInt("Authenticated");
			int authenticateInMenu = PlayerPrefs.GetInt("AuthenticateInMenu");
			int dontUse = PlayerPrefs.GetInt("DontUseGameServices");
			
			
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt("Authenticated",authenticated);
			PlayerPrefs.SetInt("AuthenticateInMenu",authenticateInMenu);
			PlayerPrefs.SetInt("DontUseGameServices",dontUse);
			PlayerPrefs.SetString("currentCity","Prague");
			PlayerPrefs.SetInt("nePrvniSebevrah",prvni);
			PlayerPrefs.SetInt("soundIsOff",sound);
			PlayerPrefs.SetInt("numberOfPlays",plays);
			PlayerPrefs.SetInt("AdsHidden",adsHidden);
			
			GameObject.Find("AdManager").SendMessage("HideAd");
			PlayerPrefs.SetString("playedCity",PlayerPrefs.GetString("currentCity"));
			PlayerPrefs.SetInt("notCampaign",0);
			GameObject.Find ("Overlay").SendMessage ("OverlayAndRunNewGame","campaign");
		}
			
		if (this.name == "Continue" && PlayerPrefs.GetInt("RozehranaHra")!=0 ) {
			Application.LoadLevel("PreGame");
		}
		
		if (this.name == "More") {
			Application.LoadLevel( "More" );
		}

		if (this.name == "Cities") {
			Application.LoadLevel( "cities" );
		}
		
		if (this.name == "Achievements") {
			if (PlayerPrefs.GetInt("Authenticated")==0)
				Authenticate();
			else {
				Social.ShowAchievementsUI();
			}
		}
		if (this.name == "Leaderboards") {
			if (PlayerPrefs.GetInt("Authenticated")==0)
				Authenticate();
			else {
				Social.ShowLeaderboardUI();
			}
		}
		
		if (this.name == "Play_pregame") {
			GameObject.Find("AdManager").SendMessage("HideAd");
			PlayerPrefs.SetString("playedCity",PlayerPrefs.GetString("currentCity"));
			PlayerPrefs.SetInt("notCampaign",1);
			GameObject.Find ("Overlay").SendMessage ("OverlayAndRunNewGame","campaign");
		}
		
		if (this.name == "Continue_planeTicket") {
			// Sending this message first still works, because the overlay loads its scene in a
			// later Update once its fade ends, and by then these prefs are written.
			GameObject.Find ("Overlay").SendMessage ("OverlayAndRunNewGame","campaign");
			PlayerPrefs.SetString("playedCity",PlayerPrefs.GetString("currentCity"));
			PlayerPrefs.SetInt("reversedWay",0);
			PlayerPrefs.SetInt("notCampaign",1);
			GameObject.Find("AdManager").SendMessage("HideAd");
		}
		
		if (this.name == "Continue_Fired") {
			Application.LoadLevel("menu");
		}
		
		//    Pause Menu
		if (this.name == "pausemenu_mainMenu"){
			GameObject.Find("PauseMenu").SendMessage("GoToMenu");
			if (interstitial != null && interstitial.IsLoaded() && PlayerPrefs.GetInt("AdsHidden")==0){
				interstitial.Show();
			}
		}
		
		if (this.name == "pausemenu_continue") {
			GameObject.Find("PauseMenu").SendMessage("PauseGame");
			GameObject.Find("AdManager").SendMessage("HideAd");
		}
		
		if (this.name == "more_MainMenu") {
			Application.LoadLevel("menu");
		}
		

		if (this.name == "SignInOut")
		{
			// Signing out also sets DontUseGameServices and pushes the touched look onto any
			// Achievements and Leaderboards buttons in the scene. SendMessage reaches their
			// private setTouchedSprite.
			if (PlayerPrefs.GetInt("Authenticated")==1)
			{
				PlayGamesPlatform.Instance.SignOut();
				PlayerPrefs.SetInt("Authenticated",0);
				PlayerPrefs.SetInt("DontUseGameServices",1);
				this.GetComponent<SpriteRenderer>().sprite=touchedSprite;
				if (GameObject.Find("Achievements")!=null)
					GameObject.Find("Achievements").SendMessage("setTouchedSprite");
				if (GameObject.Find("Leaderboards")!=null)
					GameObject.Find("Leaderboards").SendMessage("setTouchedSprite");
			}
			else {
				Authenticate();
			}
		}
		
		
		
		if (this.name == "Continue_congrats") {
			Application.LoadLevel("menu");
		}
		if (this.name == "Vote_congrats") {
			Application.OpenURL("https://docs.google.com/forms/d/YOUR_FORM_ID/viewform?usp=send_form");
		}
		
    }
	
	
	/// <summary>
	/// soundIsOff is inverted last, so the branch acts on the state from before this click.
	/// </summary>
	private void SwitchSound() {
		if (soundIsOff) {
			setStartingSprite();
			PlayerPrefs.SetInt("soundIsOff",0);
		}
		else {
			this.GetComponent<SpriteRenderer>().sprite=touchedSprite;
			PlayerPrefs.SetInt("soundIsOff",1);
		}
		
		soundIsOff=!soundIsOff;
	}
	
	/// <summary>
	/// Sign-in completes in a callback, and only success stores the flags and restores the normal
	/// look here and on any Achievements and Leaderboards buttons. On failure those buttons keep
	/// the touched look.
	/// </summary>
	private void Authenticate() {
			Social.localUser.Authenticate((bool success) => {
			if (success) {
				PlayerPrefs.SetInt("Authenticated",1);
				PlayerPrefs.SetInt("AuthenticateInMenu",0);
				PlayerPrefs.SetInt("DontUseGameServices",0);
				setStartingSprite();
				if (GameObject.Find("Achievements")!=null)
					GameObject.Find("Achievements").SendMessage("setStartingSprite");
				if (GameObject.Find("Leaderboards")!=null)
					GameObject.Find("Leaderboards").SendMessage("setStartingSprite");
			}
		}); 
	}
	
	private void setStartingSprite() {
		this.GetComponent<SpriteRenderer>().sprite=startingSprite;
	}
	
	private void setTouchedSprite() {
		this.GetComponent<SpriteRenderer>().sprite=touchedSprite;
	}
	
	// The pause menu's interstitial goes with its button.
	void OnDestroy() {
		if (interstitial != null)
			interstitial.Destroy();
	}
}
