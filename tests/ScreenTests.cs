/*
 * Each test starts from a fresh World and drives it with typed lines through Run, such as "wait",
 * "key", "tap" and "drag". It then checks the loaded level, saved PlayerPrefs, sprite names, texts
 * and the printed log. Prefs seeds ints or strings depending on the type of each value. Printed
 * returns and clears the output since its last call, so a call also drops older lines before the
 * next check. The engine's state is static, so tests run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

// The screens, run from the start with typed input.
public class ScreenTests : World
{
	/// <summary>
	/// Reads the named Animator bool from the object found by that name, which must exist in the
	/// loaded level.
	/// </summary>
	static bool Triggered (string name, string trigger) { return GameObject.Find (name).GetComponent<Animator> ().GetBool (trigger); }

	[Fact]
	public void SplashAsksForSignInAndOpensTheMenuWithUnpaidAds ()
	{
		// Before any wait, the fresh world already has AuthenticateInMenu set to 1, the flag the
		// intro clears once it signs in.
		Assert.Equal (1, PlayerPrefs.GetInt ("AuthenticateInMenu"));
		// The splash lasts between 1.4 and 1.6 seconds of waiting: at 1.4 it is still loaded, and
		// 0.2 later the menu is.
		Run ("wait 1.4");
		Assert.Equal ("splash", Level ());
		Run ("wait 0.2");
		Assert.Equal ("menu", Level ());
		Assert.Equal (0, PlayerPrefs.GetInt ("AdsHidden"));
		string printed = Printed ();
		Assert.Contains ("Ads: banner loaded", printed);
		Assert.Contains ("Ads: interstitial loaded", printed);
		Assert.Contains ("Store: nothing to restore", printed);
	}

	[Fact]
	public void AKeyEndsTheMenuIntroAndSignsIn ()
	{
		Run ("wait 1.6");
		// At 1.6 seconds the menu intro is still running, so no button has its trigger set yet.
		Assert.False (Triggered ("NewGame", "alphaeffect"));
		// A key press ends the intro, and every listed button gets alphaeffect. Continue gets the
		// lighter trigger here because no saved game is flagged.
		Run ("key Space 0.1");
		foreach (string button in new[] { "NewGame", "More", "Cities", "SoundSwitch", "Achievements", "Leaderboards" })
			Assert.True (Triggered (button, "alphaeffect"));
		Assert.True (Triggered ("Continue", "alphaeffectLite"));
		// Ending the intro signs in because AuthenticateInMenu was 1, and it clears that flag.
		Assert.Equal (1, PlayerPrefs.GetInt ("Authenticated"));
		Assert.Equal (0, PlayerPrefs.GetInt ("AuthenticateInMenu"));
		// Escape in the menu quits, which the host reports as a printed line.
		Run ("key Escape 0.1");
		Assert.Contains ("Application.Quit", Printed ());
	}

	[Fact]
	public void TheIntroDoesNotSignInAPlayerWhoSignedOut ()
	{
		// DontUseGameServices set to 1 stops the intro from signing in, so AuthenticateInMenu
		// stays 1. RozehranaHra set to 1 gives Continue the full alphaeffect.
		Prefs ("DontUseGameServices", 1, "RozehranaHra", 1);
		Run ("wait 1.6", "key Space 0.1");
		Assert.True (Triggered ("Continue", "alphaeffect"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Authenticated"));
		Assert.Equal (1, PlayerPrefs.GetInt ("AuthenticateInMenu"));
	}

	[Fact]
	public void NewGameKeepsTheSettingsWipesTheGameAndStartsPrague ()
	{
		Run ("wait 1.6");
		Prefs ("soundIsOff", 1, "numberOfPlays", 4, "nePrvniSebevrah", 1, "money", 500, "UMaxSpeed", 1, "RozehranaHra", 1,
			"reversedWay", 1, "currentCity", "London", "nePrvniHra", 1, "LondonUnlocked", 1);
		Run ("tap NewGame");
		// The first group survives the tap: soundIsOff 1 and numberOfPlays 4 stay as seeded, along
		// with the ad and sign-in state.
		Assert.Equal (new[] { 1, 4, 1, 0, 1, 0, 0 }, new[] { "soundIsOff", "numberOfPlays", "nePrvniSebevrah", "AdsHidden", "Authenticated", "AuthenticateInMenu", "DontUseGameServices" }.Select (PlayerPrefs.GetInt));
		// The second group, including LondonUnlocked and notCampaign, is reset to 0, and both city
		// keys go back to Prague.
		Assert.Equal (new[] { 0, 0, 0, 0, 0, 0, 0 }, new[] { "money", "UMaxSpeed", "RozehranaHra", "reversedWay", "nePrvniHra", "LondonUnlocked", "notCampaign" }.Select (PlayerPrefs.GetInt));
		Assert.Equal ("Prague", PlayerPrefs.GetString ("currentCity"));
		Assert.Equal ("Prague", PlayerPrefs.GetString ("playedCity"));
		// The banner is hidden at the tap, but the level changes later: still menu after 0.1 s,
		// Prague by 0.4 s.
		Assert.Contains ("Ads: banner hidden", Printed ());
		Run ("wait 0.1");
		Assert.Equal ("menu", Level ());
		Run ("wait 0.3");
		Assert.Equal ("Prague", Level ());
	}

	[Fact]
	public void ContinueOpensTheShopOnlyWithASavedGame ()
	{
		// Without RozehranaHra, a Continue tap stays in the menu even after 0.5 s and only swaps
		// in the touched sprite.
		Run ("wait 1.6", "tap Continue", "wait 0.5");
		Assert.Equal ("menu", Level ());
		Assert.Equal ("Continue touchedSprite", Sprite ("Continue"));
		// Once a saved game is flagged, the same tap opens PreGame within 0.1 s.
		Prefs ("RozehranaHra", 1);
		Run ("tap Continue", "wait 0.1");
		Assert.Equal ("PreGame", Level ());
	}

	[Fact]
	public void TheSoundSwitchFlipsTheSettingAndItsSprite ()
	{
		// Each tap toggles soundIsOff between 1 and 0 and swaps the switch between its touched and
		// normal sprites.
		Run ("wait 1.6", "tap SoundSwitch");
		Assert.Equal (1, PlayerPrefs.GetInt ("soundIsOff"));
		Assert.Equal ("SoundSwitch touchedSprite", Sprite ("SoundSwitch"));
		Run ("tap SoundSwitch");
		Assert.Equal (0, PlayerPrefs.GetInt ("soundIsOff"));
		Assert.Equal ("SoundSwitch sprite", Sprite ("SoundSwitch"));
	}

	[Fact]
	public void SignInOutAchievementsAndLeaderboards ()
	{
		// After the intro signs in, SignInOut signs out, sets DontUseGameServices to 1 and shows
		// its touched sprite.
		Run ("wait 1.6", "key Space 0.1", "tap SignInOut");
		Assert.Equal (0, PlayerPrefs.GetInt ("Authenticated"));
		Assert.Equal (1, PlayerPrefs.GetInt ("DontUseGameServices"));
		Assert.Equal ("SignInOut touchedSprite", Sprite ("SignInOut"));
		Assert.Contains ("PlayGames: signed out", Printed ());
		// While signed out, Leaderboards only signs back in and clears DontUseGameServices. The
		// leaderboards open on a later tap.
		Run ("tap Leaderboards");
		Assert.Equal (1, PlayerPrefs.GetInt ("Authenticated"));
		Assert.Equal (0, PlayerPrefs.GetInt ("DontUseGameServices"));
		Assert.Equal ("Leaderboards sprite", Sprite ("Leaderboards"));
		Assert.Equal ("Achievements sprite", Sprite ("Achievements"));
		Assert.DoesNotContain ("Social: leaderboards", Printed ());
		Run ("tap Achievements", "tap Leaderboards");
		string printed = Printed ();
		Assert.Contains ("Social: achievements", printed);
		Assert.Contains ("Social: leaderboards", printed);
		// Two SignInOut taps in a row end signed in again.
		Run ("tap SignInOut", "tap SignInOut");
		Assert.Equal (1, PlayerPrefs.GetInt ("Authenticated"));
	}

	[Fact]
	public void MoreOpensTheLinksAndTheStoreStaysUnpaid ()
	{
		// TorriVia and Email each open a link through OpenURL. more_HideAds starts a no_ads
		// purchase that stays unpaid here, so AdsHidden stays 0 and the button remains.
		Run ("wait 1.6", "tap More", "wait 0.1", "tap TorriVia", "tap Email", "tap more_HideAds");
		string printed = Printed ();
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", printed);
		Assert.Contains ("OpenURL mailto:contact@studio.example", printed);
		Assert.Contains ("Store: purchase of no_ads not paid", printed);
		Assert.Equal (0, PlayerPrefs.GetInt ("AdsHidden"));
		Assert.NotNull (GameObject.Find ("more_HideAds"));
		Run ("tap more_MainMenu", "wait 0.1");
		Assert.Equal ("menu", Level ());
	}

	[Fact]
	public void APurchaseHidesTheAdsAndARefundBringsThemBack ()
	{
		// The second visit's button alone takes the purchase.
		Run ("wait 1.6", "tap More", "wait 0.1", "tap more_MainMenu", "wait 0.1", "tap More", "wait 0.1");
		// Drops the lines printed so far, so the banner check below counts only what follows the
		// purchase.
		Printed ();
		// Raises the store's purchase event for no_ads directly, with an empty extra-info
		// dictionary.
		StoreEvents.OnMarketPurchase (MyAssets.NO_ADS_LTVG, "payload", new Dictionary<string, string> ());
		Run ("wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("AdsHidden"));
		Assert.Null (GameObject.Find ("more_HideAds"));
		// Exactly one banner-hidden line, although More was opened twice before the purchase.
		Assert.Single (Printed ().Split ('\n'), l => l.Contains ("Ads: banner hidden"));
		Prefs ("RozehranaHra", 1);
		// With ads hidden, going back through the menu and Continue into PreGame prints no
		// banner-shown line, unlike the shop test below.
		Run ("tap more_MainMenu", "wait 0.5", "tap Continue", "wait 0.5");
		Assert.Equal ("PreGame", Level ());
		Assert.DoesNotContain ("Ads: banner shown", Printed ());
		// The refund event clears AdsHidden at once, without any wait.
		StoreEvents.OnMarketRefund (MyAssets.NO_ADS_LTVG);
		Assert.Equal (0, PlayerPrefs.GetInt ("AdsHidden"));
	}

	[Fact]
	public void TheCitySelectUnlocksUpToTheCurrentCityAndPlaysOnlyThose ()
	{
		// currentCity London unlocks the cities up to it in order: Prague, Paris and London get 1,
		// NewYork and Moscow get 0.
		Prefs ("currentCity", "London");
		Run ("wait 1.6", "tap Cities", "wait 0.1");
		Assert.Equal (new[] { 1, 1, 1, 0, 0 }, new[] { "Prague", "Paris", "London", "NewYork", "Moscow" }.Select (c => PlayerPrefs.GetInt (c + "Unlocked")));
		// London's first child is inactive, and locked New York is drawn dimmed with a red channel
		// of 0.3.
		Assert.False (GameObject.Find ("london_cities").transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (0.3f, GameObject.Find ("newyork_cities").GetComponent<SpriteRenderer> ().color.r);
		// A locked city ignores the tap even after 1 s. An unlocked one loads its level, records
		// playedCity and sets notCampaign.
		Run ("tap newyork_cities", "wait 1");
		Assert.Equal ("cities", Level ());
		Run ("tap london_cities", "wait 0.5");
		Assert.Equal ("London", Level ());
		Assert.Equal ("London", PlayerPrefs.GetString ("playedCity"));
		Assert.Equal (1, PlayerPrefs.GetInt ("notCampaign"));
	}

	[Fact]
	public void TheCityStripDragsBetweenItsEnds ()
	{
		Run ("wait 1.6", "tap Cities", "wait 0.1");
		// At the strip's left end only the right arrow is present.
		Assert.Null (GameObject.Find ("arrow_left"));
		// A drag of -720 moves the strip to x = -2, checked to 2 decimals. Another -3600 would
		// reach -12, but the strip stops at its right end, -8. A drag of 5000 would overshoot past
		// 0 and stops there.
		Run ("drag Cities -720");
		Assert.Equal (-2, GameObject.Find ("Cities").transform.position.x, 2);
		Assert.NotNull (GameObject.Find ("arrow_left"));
		Run ("drag Cities -3600");
		Assert.Equal (-8, GameObject.Find ("Cities").transform.position.x);
		Assert.Null (GameObject.Find ("arrow_right"));
		Run ("drag Cities 5000");
		Assert.Equal (0, GameObject.Find ("Cities").transform.position.x);
	}

	[Fact]
	public void TheShopSellsAnUpgradeOnlyForEnoughMoney ()
	{
		// With 120 money in Prague, MaxSpeed at 50 is bought, leaving 70. Brakes at 100 and Ticket
		// at 300 are refused, so the level stays PreGame.
		Prefs ("RozehranaHra", 1, "money", 120, "currentCity", "Prague");
		Run ("wait 1.6", "tap Continue", "wait 0.1");
		Assert.Equal ("Prague", Text ("Sign"));
		Assert.Equal ("120", Text ("CurrentMoney"));
		Run ("tap MaxSpeed", "tap Brakes", "tap Ticket", "wait 0.1");
		Assert.Equal ("PreGame", Level ());
		Assert.Equal ("70", Text ("CurrentMoney"));
		Assert.Equal (70, PlayerPrefs.GetInt ("money"));
		Assert.Equal (1, PlayerPrefs.GetInt ("UMaxSpeed"));
		Assert.Equal (0, PlayerPrefs.GetInt ("UAccelBrakes"));
		Assert.Equal ("MaxSpeed boughtSprite", Sprite ("MaxSpeed"));
		// A bought button hides its first child, the price text, while an unbought one keeps it
		// shown.
		Assert.False (GameObject.Find ("MaxSpeed").transform.GetChild (0).GetComponent<MeshRenderer> ().enabled);
		Assert.True (GameObject.Find ("Brakes").transform.GetChild (0).GetComponent<MeshRenderer> ().enabled);
		// Entering the shop shows the banner, and Escape leaves the shop for the menu.
		Assert.Contains ("Ads: banner shown", Printed ());
		Run ("key Escape 0.1", "wait 0.1");
		Assert.Equal ("menu", Level ());
	}

	[Theory]
	[InlineData ("Prague", "50", "100", "300")]
	[InlineData ("", "50", "100", "300")]
	[InlineData ("Paris", "100", "200", "600")]
	[InlineData ("London", "150", "300", "900")]
	[InlineData ("New York", "200", "400", "1200")]
	[InlineData ("Moscow", "250", "500", "1500")]
	public void ThePricesGoUpCityByCity (string city, string speed, string brakes, string ticket)
	{
		// An empty currentCity is priced as Prague. Each later city multiplies 50, 100 and 300 by
		// its place in the order, so Moscow gives 250, 500 and 1500.
		Prefs ("RozehranaHra", 1, "currentCity", city);
		Run ("wait 1.6", "tap Continue", "wait 0.1");
		Assert.Equal (new[] { speed, brakes, ticket }, new[] { "MaxSpeed", "Brakes", "Ticket" }.Select (b => GameObject.Find (b).transform.GetChild (0).GetComponent<TextMesh> ().text));
	}

	[Theory]
	[InlineData ("Prague", "Paris", "PlaneTicket", 1)]
	[InlineData ("Paris", "London", "PlaneTicket", 1)]
	[InlineData ("London", "New York", "PlaneTicket", 1)]
	[InlineData ("New York", "Moscow", "PlaneTicket", 1)]
	[InlineData ("Moscow", "Prague", "Congratulations", 0)]
	public void ThePlaneTicketMovesToTheNextCity (string city, string next, string level, int savedGame)
	{
		// With 2000 money, the ticket is affordable in every city. Buying it moves currentCity on
		// and resets both upgrades. From Moscow it wraps to Prague, loads Congratulations and
		// clears RozehranaHra.
		Prefs ("RozehranaHra", 1, "money", 2000, "currentCity", city, "UMaxSpeed", 1, "UAccelBrakes", 1);
		Run ("wait 1.6", "tap Continue", "wait 0.1", "tap Ticket", "wait 0.1");
		Assert.Equal (level, Level ());
		Assert.Equal (next, PlayerPrefs.GetString ("currentCity"));
		Assert.Equal (savedGame, PlayerPrefs.GetInt ("RozehranaHra"));
		Assert.Equal (0, PlayerPrefs.GetInt ("UMaxSpeed") + PlayerPrefs.GetInt ("UAccelBrakes"));
		Assert.True (PlayerPrefs.GetInt ("money") < 2000);
	}

	[Fact]
	public void ThePlaneTicketShowsTheNewCityAndFliesThere ()
	{
		// 300 buys Prague's ticket exactly. Destination names the next city, and
		// Continue_planeTicket flies there, clearing reversedWay and setting notCampaign.
		Prefs ("RozehranaHra", 1, "money", 300, "currentCity", "Prague", "reversedWay", 1);
		Run ("wait 1.6", "tap Continue", "wait 0.1", "tap Ticket", "wait 0.1");
		Assert.Equal ("Paris", Text ("Destination"));
		Run ("tap Continue_planeTicket", "wait 0.5");
		Assert.Equal ("Paris", Level ());
		Assert.Equal (0, PlayerPrefs.GetInt ("reversedWay"));
		Assert.Equal (1, PlayerPrefs.GetInt ("notCampaign"));
	}

	[Theory]
	[InlineData ("Moscow", "Moscow")]
	[InlineData ("", "Prague")]
	public void PlayInTheShopPlaysTheCurrentCityTheWayItIsDue (string saved, string city)
	{
		// With reversedWay 1, Play_pregame hides the banner and loads the current city's reversed
		// level. An empty currentCity falls back to Prague.
		Prefs ("RozehranaHra", 1, "currentCity", saved, "reversedWay", 1);
		Run ("wait 1.6", "tap Continue", "wait 0.1", "tap Play_pregame");
		Assert.Contains ("Ads: banner hidden", Printed ());
		Run ("wait 0.5");
		Assert.Equal (city + "_reversed", Level ());
		Assert.Equal (city, PlayerPrefs.GetString ("playedCity"));
		Assert.Equal (1, PlayerPrefs.GetInt ("notCampaign"));
	}

	[Fact]
	public void FiredAndCongratulationsGoBackToTheMenu ()
	{
		// Loads the ending levels directly, skipping the splash and menu. Vote_congrats opens a
		// forms link.
		Application.LoadLevel ("Congratulations");
		Run ("wait 0.1", "tap Vote_congrats");
		Assert.Contains ("OpenURL https://docs.google.com/forms/", Printed ());
		Run ("tap Continue_congrats", "wait 0.1");
		Assert.Equal ("menu", Level ());
		Application.LoadLevel ("Fired");
		Run ("wait 0.1", "tap Continue_Fired", "wait 0.1");
		Assert.Equal ("menu", Level ());
	}

	// Seed 3 leaves passenger_4_in unmirrored and mirrors passenger_6_in.
	[Fact]
	public void TheMenuWalkersCrossTheirWayAtTheirSpeed ()
	{
		// The seed is set before the menu loads, so the walkers placed in it draw from seed 3.
		UnityEngine.Random.InitState (3);
		Run ("wait 1.6");
		foreach (string name in new[] { "passenger_4_in", "passenger_6_in" }) {
			Transform walker = GameObject.Find (name).transform;
			float x = walker.position.x;
			Run ("wait 1");
			Assert.Equal (name == "passenger_4_in" ? 1.5f : -1.5f, walker.localScale.x);
			// Over 1 s, each walker moves by its speed, signed by its facing: localScale.x of 1.5
			// gives +speed and -1.5 gives -speed, checked to 3 decimals.
			Assert.Equal (walker.GetComponent<PassengersInMenu> ().speed * walker.localScale.x / 1.5f, walker.position.x - x, 3);
			// Each walker keeps its own fixed height while it walks.
			Assert.Equal (name == "passenger_4_in" ? 1.983f : 2.028f, walker.position.y);
		}
	}

	[Fact]
	public void TheInterstitialShowsOnALaterVisitToTheMenu ()
	{
		// The first menu visit after the intro shows no interstitial. Returning from More and
		// pressing a key shows one.
		Run ("wait 1.6", "key Space 0.1", "wait 0.5");
		Assert.DoesNotContain ("Ads: interstitial shown", Printed ());
		Run ("tap More", "wait 0.1", "tap more_MainMenu", "wait 0.1", "key Space 0.1");
		Assert.Contains ("Ads: interstitial shown", Printed ());
	}
}
