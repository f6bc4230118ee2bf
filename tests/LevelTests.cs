/*
 * Plays whole levels from the start through scripted input and checks what the game then shows,
 * stores and prints. Each test first calls Level with a level name, a seed and optional preference
 * key and value pairs. It then advances play with Run, whose commands read like 'key W 5', 'hold
 * Up 1', 'tap GUITutorial' and 'wait 0.5', and with Drive, which is given a key and a condition
 * that stays true up to the moment the test waits for. StopAt is given a station index counted
 * from 0. Results are read back from GUI texts, Money, the speed Train.v, PlayerPrefs and Printed,
 * where the Social stub's 'Social: progress <id> 100' lines mark achievements.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A city's level, run from the start with typed input. The seeds given to Level reach the rare events;
// each is named where it is needed.
public class LevelTests : World
{
	/// <summary>
	/// The GUI text holding the latest money event, read either as a label, a signed amount and '~'
	/// (such as 'Deaths:-100~') or as 'Perfect time!'.
	/// </summary>
	static string Subinfo { get { return Text ("Subinfo_text"); } }

	/// <summary>
	/// World y of the station at this index, 0 being the first: index 4 gives Scenes.firstStation +
	/// 4 * Scenes.stationGap, the fifth station.
	/// </summary>
	static float StationY (int index) { return Scenes.firstStation + Scenes.stationGap * index; }

	[Fact]
	public void TheLevelStartsFrozenUnderTheTutorialWithTheCitysTrain ()
	{
		// The city is set in the preferences before the level loads, and the train's sprites then
		// carry the Paris suffix checked below.
		Prefs ("currentCity", "Paris");
		Application.LoadLevel ("Paris");
		// Even with W held, timeScale and the speed stay 0 until GUITutorial is tapped, and this
		// first play already counts as play 1 and reports the first-time achievement.
		Run ("wait 0.1", "key W 1");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, Train.v);
		Assert.Equal (1, PlayerPrefs.GetInt ("numberOfPlays"));
		Assert.Contains ("Social: progress ACHIEVEMENT_FIRST_TIME_PLAYING_ID 100", Printed ());
		Assert.Equal ("Metro sideParis", Sprite ("metro_side"));
		Assert.Equal ("Metro doorLParis", Sprite ("metro_doorL"));
		Run ("tap GUITutorial", "wait 0.5");
		Assert.Equal (1, Time.timeScale);
		// Half a second after the tap, the game overlay's alpha is 0.
		Assert.Equal (0, GameObject.Find ("OverlayGame").GetComponent<GUITexture> ().color.a);
	}

	[Fact]
	public void DrivingSpeedsUpToTheTopAndBrakesIntoReverse ()
	{
		Level ("Prague", 1);
		// Five seconds of W reach a top speed of 60, which GUISpeed shows as plain digits.
		Run ("key W 5");
		Assert.Equal (60, Train.v);
		Assert.Equal ("60", Text ("GUISpeed"));
		AudioSource hum = GameObject.Find ("Hukot").GetComponent<AudioSource> ();
		// At 60 the hum plays at pitch 1.1 and volume 0.425, compared to three decimals.
		Assert.Equal (1.1f, hum.pitch, 3);
		Assert.Equal (0.425f, hum.volume, 3);
		Assert.Contains ("Tudum plays", Printed ());
		// S is held only while the speed is above zero, and the train then stands at exactly 0
		// rather than below it; three more seconds of S from rest give -30.
		Drive (KeyCode.S, () => Train.v > 0);
		Assert.Equal (0, Train.v);
		Run ("key S 3");
		Assert.Equal (-30, Train.v);
	}

	[Theory]
	[InlineData (0, 0, 60, 40)]
	[InlineData (1, 1, 80, 50)]
	public void TheUpgradesRaiseTheTopSpeedAndTheBrakes (int maxSpeed, int brakes, float top, float afterBraking)
	{
		// Level 0 of both upgrades tops out at 60 and loses 20 in 1.2 s of braking (about 16.7 per
		// second); level 1 tops out at 80 and loses 30 (25 per second). Four seconds of W reach
		// either top.
		Level ("Prague", 1, "UMaxSpeed", maxSpeed, "UAccelBrakes", brakes);
		Run ("key W 4");
		Assert.Equal (top, Train.v);
		Run ("key S 1.2");
		Assert.Equal (afterBraking, Train.v);
	}

	[Fact]
	public void AHeldTouchHoldsTheTrainAtZero ()
	{
		Level ("Prague", 1);
		// One second of touch on Up gives 26; three seconds on Down bring the train to 0 and hold
		// it there, while the key S afterwards does take it below zero.
		Run ("hold Up 1");
		Assert.Equal (26, Train.v);
		Run ("hold Down 3");
		Assert.Equal (0, Train.v);
		Run ("key S 1");
		Assert.True (Train.v < 0);
	}

	[Fact]
	public void TheDoorsOpenAfterASecondAndAPassengerFallsOutAtSpeed ()
	{
		Level ("Prague", 1);
		// Two presses of D and 0.7 s: 0.9 s after the first press the doors are still shut, and
		// 0.2 s later they are open.
		Run ("key D 0.1", "key D 0.1", "wait 0.7");
		Assert.False (Train.doorOpened);
		Run ("wait 0.2");
		Assert.True (Train.doorOpened);
		// Driving off with the doors open shows GUI_DoorOpen, and three more seconds at speed lose
		// a passenger: 100 off the money, a corpse clone and the first-death achievement.
		Run ("key W 2");
		Assert.NotNull (GameObject.Find ("GUI_DoorOpen"));
		Run ("key W 3");
		Assert.Equal (-100, Money);
		Assert.Equal ("Deaths:-100~", Subinfo);
		Assert.NotNull (GameObject.Find ("corpse(Clone)"));
		Assert.Contains ("Social: progress ACHIEVEMENT_FIRST_DEATH_ID 100", Printed ());
		// Another D press shuts the doors again.
		Run ("key D 0.1");
		Assert.False (Train.doorOpened);
	}

	[Fact]
	public void AStationShowsItsNameLightsItsDotAndPansTheCamera ()
	{
		Level ("Prague", 1);
		// W is held until MetroCollider reports the train in a station: the first station's name
		// shows, and its dot on the line map becomes the current one.
		Drive (KeyCode.W, () => !GameObject.Find ("MetroCollider").GetComponent<MetroCollider> ().inStation);
		Assert.Equal ("Náměstí Republiky", Text ("GUIStation"));
		Assert.True (GameObject.Find ("GUI_StationName_Background").GetComponent<GuiStation> ().displayed);
		Assert.Equal ("GUI_line currentDot", GameObject.Find ("GUI_line_dot1").GetComponent<GUITexture> ().texture.name);
		// Braking in the station moves the camera so that its x is less than the train's.
		Run ("key S 1");
		Assert.True (GameObject.Find ("MainCamera").transform.position.x < Train.transform.position.x);
		// Driving on until the train is out of the station marks the first dot as passed and the
		// segment after it, line2, as current.
		Drive (KeyCode.W, () => GameObject.Find ("MetroCollider").GetComponent<MetroCollider> ().inStation);
		Assert.Equal ("GUI_line otherDot", GameObject.Find ("GUI_line_dot1").GetComponent<GUITexture> ().texture.name);
		Assert.Equal ("GUI_line currentLine", GameObject.Find ("GUI_line_line2").GetComponent<GUITexture> ().texture.name);
		// Five seconds later the name panel is no longer displayed.
		Run ("wait 5");
		Assert.False (GameObject.Find ("GUI_StationName_Background").GetComponent<GuiStation> ().displayed);
	}

	[Fact]
	public void PassengersBoardAtTheDoorsAndOthersGetOff ()
	{
		Level ("Prague", 1);
		StopAt (1);
		int money = Money;
		// After the doors open at the second station, 4.5 s let out between 12 and 27 passengers;
		// sorted by y, the lowest has a higher sortingOrder than the highest, so lower figures are
		// drawn over higher ones.
		Run ("key D 0.1", "wait 4.5");
		GameObject[] leaving = GameObject.FindGameObjectsWithTag ("passenger_out").OrderBy (p => p.transform.position.y).ToArray ();
		Assert.InRange (leaving.Length, 12, 27);
		Assert.True (leaving.First ().GetComponent<Renderer> ().sortingOrder > leaving.Last ().GetComponent<Renderer> ().sortingOrder);
		Run ("wait 4");
		// Four more seconds let people board; each pays 2, so 8 people raise the money by 16.
		int people = GameObject.Find ("GUIMoney").GetComponent<MoneyScript> ().nopeople;
		Assert.True (people > 0);
		Assert.Equal (money + 2 * people, Money);
		Assert.StartsWith ("People:+", Subinfo);
	}

	[Fact]
	public void TheTimetableCountsDownAndAStopCostsTheTimeLeft ()
	{
		Level ("Prague", 1);
		// The timetable starts at 10 and shows 7 after 3.1 s, with 6.9 s left.
		Assert.Equal ("10", Text ("GUITime"));
		Run ("wait 3.1");
		Assert.Equal ("7", Text ("GUITime"));
		// Stopping at the first station before the time runs out charges money, shown as 'Time:'
		// with the negative amount; the seconds still shown plus the charge come to 23, 24 or 25.
		StopAt (0);
		Run ("wait 0.1");
		int left = int.Parse (Text ("GUITime"));
		Assert.True (Money < 0);
		Assert.Equal ("Time:" + Money + "~", Subinfo);
		Assert.Contains (left - Money, Enumerable.Range (23, 3));
	}

	[Fact]
	public void StoppingOnTimeIsPerfect ()
	{
		Level ("Prague", 1);
		StopAt (0);
		// Waiting without keys until the timetable reads 15 and then stopping at the next station
		// earns 'Perfect time!' and the achievement, with no change in money.
		Drive (KeyCode.None, () => Text ("GUITime") != "15");
		int money = Money;
		StopAt (1);
		Assert.Equal ("Perfect time!", Subinfo);
		Assert.Equal (money, Money);
		Assert.Contains ("Social: progress ACHIEVEMENT_PERFECT_TIMING_ID 100", Printed ());
	}

	[Fact]
	public void LeavingAStationWithoutStoppingIsMissed ()
	{
		// Seed 1 would plant a bomb on leaving the fourth station.
		Level ("Prague", 2);
		// Stops at the first four stations, so that only the fifth can be missed.
		for (int i = 0; i < 4; i++)
			StopAt (i);
		Assert.Equal (0, GameObject.Find ("GUIMoney").GetComponent<MoneyScript> ().nomissed);
		int money = Money;
		// W is held until the train is 45 above the fifth station; passing it without a stop costs
		// 30 and counts one missed station.
		Drive (KeyCode.W, () => Train.transform.position.y < StationY (4) + 45);
		Assert.Equal (money - 30, Money);
		Assert.Equal ("Missed:-30~", Subinfo);
		// Driving on until the stats card shows lists the miss as '1x -30~'.
		Drive (KeyCode.W, () => !GameObject.Find ("GUI_stats_bck").GetComponent<GUIStats> ().statsShown);
		Assert.Equal ("1x -30~", Text ("missed"));
	}

	// Seed 18 puts a jumper at the first station; jumpers come only after the first finished run.
	[Fact]
	public void ATappedJumperIsSavedAfterTheHintsTheFirstTime ()
	{
		Level ("Prague", 18, "nePrvniHra", 1);
		// W is held until the game freezes for the hint; the GUI is hidden while the hint shows,
		// and a tap on Sebevrah_overlay resumes play.
		Drive (KeyCode.W, () => Time.timeScale == 1);
		Assert.Null (GameObject.Find ("GUI"));
		Run ("tap Sebevrah_overlay");
		Assert.Equal (1, Time.timeScale);
		// Stops, takes the jumper, creeps forward for 0.2 s, waits until it has jumped and stops
		// again, which freezes the game until the jumper is tapped.
		Drive (KeyCode.S, () => Train.v > 0);
		PassengerS jumper = GameObject.Find ("jumper").GetComponent<PassengerS> ();
		Run ("key W 0.2");
		Drive (KeyCode.None, () => !jumper.jumped);
		Drive (KeyCode.S, () => Train.v > 0);
		Assert.Equal (0, Time.timeScale);
		Run ("tap jumper");
		// The tap saves the jumper: it is removed, 50 is paid, nePrvniSebevrah is stored, a
		// passenger_out clone appears, and a save count of 1 is sent to the achievement.
		Assert.Equal (1, Time.timeScale);
		Assert.Null (GameObject.Find ("jumper"));
		Assert.Equal (50, Money);
		Assert.Equal ("Event:+50~", Subinfo);
		Assert.Equal (1, PlayerPrefs.GetInt ("nePrvniSebevrah"));
		Assert.NotNull (GameObject.Find ("passenger_out(Clone)"));
		Assert.Contains ("PlayGames: increment ACHIEVEMENT_SUICIDE_THERAPIST_ID to 1", Printed ());
		// The train can then drive off again.
		Run ("key W 3");
		Assert.True (Train.v > 0);
	}

	// With the touch controls up, a tap reaches the jumper as well as the control under it.
	[Fact]
	public void AfterTheFirstSaveATapSavesAJumperWithoutHints ()
	{
		Level ("Prague", 18, "nePrvniHra", 1, "nePrvniSebevrah", 1);
		// W is held until a jumper exists less than 80 above the train; then follows the same stop
		// and jump as above.
		Drive (KeyCode.W, () => GameObject.Find ("jumper") == null || GameObject.Find ("jumper").transform.position.y - Train.transform.position.y > 80);
		Drive (KeyCode.S, () => Train.v > 0);
		PassengerS jumper = GameObject.Find ("jumper").GetComponent<PassengerS> ();
		Run ("key W 0.2");
		Drive (KeyCode.None, () => !jumper.jumped);
		Drive (KeyCode.S, () => Train.v > 0);
		// This time the tap alone saves it: time keeps running, and the money rises by 50.
		int money = Money;
		Run ("tap jumper");
		Assert.Equal (1, Time.timeScale);
		Assert.Null (GameObject.Find ("jumper"));
		Assert.Equal (money + 50, Money);
	}

	[Fact]
	public void AJumperTheTrainReachesDies ()
	{
		Level ("Prague", 18, "nePrvniHra", 1, "nePrvniSebevrah", 1);
		// W is held, without stopping, until a jumper exists and is dead.
		Drive (KeyCode.W, () => GameObject.Find ("jumper") == null || !GameObject.Find ("jumper").GetComponent<PassengerS> ().dead);
		Run ("wait 0.1");
		Assert.Equal (1, Time.timeScale);
		// Running it over leaves time running, shows the jumper's corpse sprite and costs 100 like
		// any death.
		Assert.Equal ("jumper corpse", Sprite ("jumper"));
		Assert.Equal (-100, Money);
		Assert.Equal ("Deaths:-100~", Subinfo);
		Assert.Contains ("Social: progress ACHIEVEMENT_FIRST_DEATH_ID 100", Printed ());
	}

	// Seed 27 plants a bomb as the train leaves the first station after a stop.
	static void BombOnBoard ()
	{
		Level ("Prague", 27);
		// Stops at the first station with the doors opened and shut; on leaving, the bomb warning
		// freezes the game until GUIWarning is tapped.
		StopAt (0);
		Run ("key D 0.1", "wait 3", "key D 0.1", "wait 1");
		Drive (KeyCode.W, () => Time.timeScale == 1);
		Assert.StartsWith ("Bomb in the train!", Text ("WarningText"));
		Run ("tap GUIWarning");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ABombExplodesUnder50AfterSixSeconds ()
	{
		BombOnBoard ();
		int money = Money;
		// A second of braking and 9 s of standing end in the explosion: time freezes on 'Oh no!',
		// 500 is taken, and every Explosion's animator has kaboom set.
		Run ("key S 1", "wait 9");
		Assert.Equal (0, Time.timeScale);
		Assert.StartsWith ("Oh no!", Text ("WarningText"));
		Assert.Equal (money - 500, Money);
		Assert.True (GameObject.FindGameObjectsWithTag ("Explosion").All (e => e.GetComponent<Animator> ().GetBool ("kaboom")));
		Assert.Contains ("Social: progress ACHIEVEMENT_FIRST_DEATH_ID 100", Printed ());
		// Tapping the warning ends the run at the menu, while RozehranaHra stays 1.
		Run ("tap GUIWarning", "wait 0.1");
		Assert.Equal ("menu", Level ());
		Assert.Equal (1, PlayerPrefs.GetInt ("RozehranaHra"));
	}

	[Fact]
	public void ABombIsDefusedAtSpeed ()
	{
		BombOnBoard ();
		int money = Money;
		// Twenty seconds of W defuse the bomb for 200; the train misses stations on the way, so
		// the check adds back 30 for each, e.g. with 2 misses the money ends at money + 200 - 60.
		Run ("key W 20");
		Assert.StartsWith ("Congratulations!", Text ("WarningText"));
		Assert.Equal ("Event:+200~", Subinfo);
		Assert.Equal (money + 200, Money + 30 * GameObject.Find ("GUIMoney").GetComponent<MoneyScript> ().nomissed);
		Assert.Contains ("Social: progress ACHIEVEMENT_BOMB_SQUAD_ID 100", Printed ());
	}

	// Seed 2 sends a decoy to Andel, the station after the one with stairs, while the train stands in it.
	[Fact]
	public void ADecoyStopsBesideTheStationAndGoesAtTheNextApproach ()
	{
		Level ("Prague", 2);
		// Standing at the fourth station (index 3) for 12 s brings the decoy level with that
		// station's y.
		StopAt (3);
		Run ("wait 12");
		Assert.Equal (StationY (3), GameObject.Find ("MetroFakePraha(Clone)").transform.position.y);
		// Its animation opens its door: it lets out 3 passengers a batch, one batch fewer than its count.
		MetroFake decoy = GameObject.Find ("FakeMetro").GetComponent<MetroFake> ();
		int batches = decoy.spawnOutPassengers - 1;
		decoy.DoorIsOpen = true;
		// The set counts each passenger once, however many frames it is seen in over 8 s; a decoy
		// count of 4 gives 3 batches and 9 passengers.
		HashSet<GameObject> passengers = new HashSet<GameObject> ();
		float end = Time.timeSinceLevelLoad + 8;
		Drive (KeyCode.None, () => {
			passengers.UnionWith (GameObject.FindGameObjectsWithTag ("passenger_out").Where (p => p.GetComponent<PassengerMoverFake> () != null));
			return Time.timeSinceLevelLoad < end;
		});
		Assert.Equal (3 * batches, passengers.Count);
		// W is held until GUIStation reads Florenc, and a frame later the decoy is gone.
		Drive (KeyCode.W, () => Text ("GUIStation") != "Florenc");
		Run ("wait 0.1");
		Assert.Null (GameObject.Find ("FakeMetro"));
	}

	// Seed 1 sends a tunnel decoy past the train on leaving the first station in Paris.
	[Fact]
	public void InParisATunnelDecoyComesDownPastTheTrainAndIsGoneAfterSevenSeconds ()
	{
		Level ("Paris", 1, "currentCity", "Paris");
		// W is held until the tunnel decoy appears above the train; it then falls 24 in a second,
		// compared to the nearest unit, is below the train 5 s later and is gone after 7 s in all.
		Drive (KeyCode.W, () => GameObject.Find ("FakeMetroTunnel") == null);
		Transform decoy = GameObject.Find ("FakeMetroTunnel").transform;
		float y = decoy.position.y;
		Assert.True (y > Train.transform.position.y);
		Run ("wait 1");
		Assert.Equal (y - 24, decoy.position.y, 0);
		Run ("wait 5");
		Assert.True (decoy.position.y < Train.transform.position.y);
		Run ("wait 1");
		Assert.Null (GameObject.Find ("FakeMetroTunnel"));
	}

	[Fact]
	public void PauseStopsTimeAndTheMenuButtonsWork ()
	{
		Level ("Prague", 1);
		// Escape pauses: time stops, the GUI hides, and GamePaused sits at the camera's x and
		// within 40 of its y.
		Run ("key W 3", "key Escape 0.1");
		Assert.Equal (0, Time.timeScale);
		Assert.Null (GameObject.Find ("GUI"));
		Transform label = GameObject.Find ("GamePaused").transform, camera = GameObject.Find ("MainCamera").transform;
		Assert.Equal (camera.position.x, label.position.x);
		Assert.InRange (label.position.y - camera.position.y, -40, 40);
		// A second Escape resumes, and a third pauses again, this time without TouchControls and
		// with the banner ad shown.
		Run ("key Escape 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.NotNull (GameObject.Find ("GUI"));
		Run ("key Escape 0.1");
		Assert.Null (GameObject.Find ("TouchControls"));
		Assert.Contains ("Ads: banner shown", Printed ());
		float y = Train.transform.position.y;
		// The train stays put during a paused second; the sound switch mutes Metro and stores
		// soundIsOff.
		Run ("wait 1", "tap pausemenu_soundSwitch");
		Assert.Equal (y, Train.transform.position.y);
		Assert.Equal (0, GameObject.Find ("Metro").GetComponent<AudioSource> ().volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("soundIsOff"));
		Run ("tap pausemenu_continue");
		Assert.Equal (1, Time.timeScale);
		Assert.NotNull (GameObject.Find ("GUI"));
		Assert.Contains ("Ads: banner hidden", Printed ());
		// With the sound off, the hum's pitch stays as it was through 3 more seconds of W.
		float pitch = GameObject.Find ("Hukot").GetComponent<AudioSource> ().pitch;
		Run ("key W 3");
		Assert.Equal (pitch, GameObject.Find ("Hukot").GetComponent<AudioSource> ().pitch);
		Run ("tap GUI_pauseButton");
		Assert.Equal (0, Time.timeScale);
		// Leaving for the main menu from the pause button loads 'menu' with timeScale back at 1
		// and shows an interstitial ad.
		Run ("tap pausemenu_mainMenu", "wait 0.1");
		Assert.Equal ("menu", Level ());
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("Ads: interstitial shown", Printed ());
	}

	[Fact]
	public void TheMapEndShowsTheStatsCardAndReportsTheScore ()
	{
		Level ("Prague", 2, "playedCity", "Prague");
		// Driving straight through with seed 2 misses all five stations: 5 × -30 = -150, which the
		// card shows in red and the preferences keep as money.
		Drive (KeyCode.W, () => !GameObject.Find ("GUI_stats_bck").GetComponent<GUIStats> ().statsShown);
		Assert.Equal (new[] { "Prague", "0x 2~", "-0~", "5x -30~", "0~", "0x -100~", "-150~" }, new[] { "City", "people", "time", "missed", "events", "deaths", "total" }.Select (Text));
		Assert.Equal (Color.red, GameObject.Find ("total").GetComponent<GUIText> ().color);
		Assert.Equal (-150, PlayerPrefs.GetInt ("money"));
		// The reported score is money per thousand seconds of level time less one frame: at 40 s
		// that is FloorToInt(-150000 / 40) = -3750.
		Assert.Contains ("Social: score LEADERBOARD_ID_PRAGUE " + Mathf.FloorToInt (-150 * 1000f / (Time.timeSinceLevelLoad - Host.frameTime)), Printed ());
		// A finished run sets these three flags to 1, hides the touch controls and the header, and
		// stops the camera following.
		Assert.Equal (new[] { 1, 1, 1 }, new[] { "reversedWay", "RozehranaHra", "nePrvniHra" }.Select (PlayerPrefs.GetInt));
		Assert.Null (GameObject.Find ("TouchControls"));
		Assert.Null (GameObject.Find ("GUI_header"));
		Assert.True (GameObject.Find ("MainCamera").GetComponent<CameraStation> ().stopFollowing);
		Run ("key Escape 0.1");
		Assert.Equal (1, Time.timeScale);
	}

	[Theory]
	[InlineData (1, 0, "cities")]
	[InlineData (0, 0, "Fired")]
	[InlineData (0, 1000, "PreGame")]
	public void ContinueAfterTheStatsGoesByTheGameAndTheMoney (int notCampaign, int money, string level)
	{
		// With notCampaign 1 the run goes on to cities; in the campaign, starting money 0 ends at
		// -150 and leads to Fired, the only case that clears RozehranaHra, while 1000 leads to
		// PreGame.
		Level ("Prague", 2, "notCampaign", notCampaign, "money", money, "currentCity", "Prague", "RozehranaHra", 1);
		Drive (KeyCode.W, () => !GameObject.Find ("GUI_stats_bck").GetComponent<GUIStats> ().statsShown);
		Run ("tap Continue_stats", "wait 1.1");
		Assert.Equal (level, Level ());
		Assert.Contains ("Ads: banner shown", Printed ());
		Assert.Equal (level == "Fired" ? 0 : 1, PlayerPrefs.GetInt ("RozehranaHra"));
		if (level == "PreGame") {
			// Play from PreGame loads the line reversed, whose lowest station is Florenc.
			Run ("tap Play_pregame", "wait 0.5");
			Assert.Equal ("Prague_reversed", Level ());
			Assert.Equal ("Florenc", GameObject.FindGameObjectsWithTag ("station").OrderBy (s => s.transform.position.y).First ().name);
		}
	}

	[Fact]
	public void TheFirstDeathIsReportedOnceAnd50StationsWithoutKillingOnce ()
	{
		Level ("Prague", 1);
		GameObject counter = GameObject.Find ("AchievementCounter");
		// Deaths of three kinds and two runs of 50 stations without killing, with a death between
		// them: the first-death and no-killing achievements are each printed on exactly one line,
		// and the mass-murder count reaches 3.
		counter.SendMessage ("DalsiMrtvej", "vypadlej");
		counter.SendMessage ("DalsiMrtvej", "bomba");
		for (int i = 0; i < 50; i++)
			counter.SendMessage ("DalsiStaniceBezZabiti");
		counter.SendMessage ("DalsiMrtvej", "sebevrah");
		for (int i = 0; i < 50; i++)
			counter.SendMessage ("DalsiStaniceBezZabiti");
		string printed = Printed ();
		Assert.Single (printed.Split ('\n'), l => l.Contains ("ACHIEVEMENT_FIRST_DEATH_ID"));
		Assert.Single (printed.Split ('\n'), l => l.Contains ("ACHIEVEMENT_CANT_KILL_ME_ID"));
		Assert.Contains ("increment ACHIEVEMENT_MASS_MURDERER_ID to 3", printed);
		counter.SendMessage ("DalsiStaniceBezZabiti");
		Assert.Contains ("ACHIEVEMENT_CANT_KILL_ME_ID", Printed ());
	}

	[Fact]
	public void ReversingBelowTheMapExploresAndMuchMoneyIsWellOff ()
	{
		Level ("Prague", 1, "money", 1000);
		// Starting with 1000 reports BIG_SHOT on load; six seconds of reverse from the start
		// report the route explorer achievement.
		Assert.Contains ("Social: progress ACHIEVEMENT_BIG_SHOT_ID 100", Printed ());
		Run ("key S 6");
		Assert.Contains ("Social: progress ACHIEVEMENT_NATIONAL_ROUTE_EXPLORER_ID 100", Printed ());
	}

	// Seed 2 plants no bomb on these runs, so each line is driven to its end.
	[Theory]
	[InlineData ("Prague", "Prague", "NamestiRepubliky", 5)]
	[InlineData ("Prague_reversed", "Prague", "Florenc", 5)]
	[InlineData ("Paris", "Paris", "MontBien", 7)]
	[InlineData ("Paris_reversed", "Paris", "StLazare", 7)]
	[InlineData ("London", "London", "Heathrow", 9)]
	[InlineData ("London_reversed", "London", "Bank", 9)]
	[InlineData ("New York", "New York", "Flushing", 11)]
	[InlineData ("New York_reversed", "New York", "Atlantic", 11)]
	[InlineData ("Moscow", "Moscow", "Belorusskaya", 11)]
	[InlineData ("Moscow_reversed", "Moscow", "Krasnopresnenskaya", 11)]
	public void EveryLineRunsWithoutAScriptError (string level, string city, string first, int stations)
	{
		Level (level, 2, "currentCity", city);
		// Stations sorted by y give each level's count and first name; the train stops at two of
		// them, opening the doors for 6 s, then drives to the stats card, and no printed text may
		// contain 'Exception'.
		GameObject[] line = GameObject.FindGameObjectsWithTag ("station").OrderBy (s => s.transform.position.y).ToArray ();
		Assert.Equal (stations, line.Length);
		Assert.Equal (first, line [0].name);
		StopAt (0);
		Run ("key D 0.1", "wait 6", "key D 0.1", "wait 1");
		StopAt (1);
		Run ("key D 0.1", "wait 6", "key D 0.1", "wait 1");
		Drive (KeyCode.W, () => !GameObject.Find ("GUI_stats_bck").GetComponent<GUIStats> ().statsShown);
		Assert.DoesNotContain ("Exception", Printed ());
	}
}
