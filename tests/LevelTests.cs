using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 13-25: a city's level, run from the start with typed input. The seeds given to Level reach the
// rare events; each is named where it is needed.
public class LevelTests : World
{
	static string Subinfo { get { return Text ("Subinfo_text"); } }

	static float StationY (int index) { return Scenes.firstStation + Scenes.stationGap * index; }

	[Fact]
	public void TheLevelStartsFrozenUnderTheTutorialWithTheCitysTrain ()
	{
		Prefs ("currentCity", "Paris");
		Application.LoadLevel ("Paris");
		Run ("wait 0.1", "key W 1");
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, Train.v);
		Assert.Equal (1, PlayerPrefs.GetInt ("numberOfPlays"));
		Assert.Contains ("Social: progress ACHIEVEMENT_FIRST_TIME_PLAYING_ID 100", Printed ());
		Assert.Equal ("Metro sideParis", Sprite ("metro_side"));
		Assert.Equal ("Metro doorLParis", Sprite ("metro_doorL"));
		Run ("tap GUITutorial", "wait 0.5");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, GameObject.Find ("OverlayGame").GetComponent<GUITexture> ().color.a);
	}

	[Fact]
	public void DrivingSpeedsUpToTheTopAndBrakesIntoReverse ()
	{
		Level ("Prague", 1);
		Run ("key W 5");
		Assert.Equal (60, Train.v);
		Assert.Equal ("60", Text ("GUISpeed"));
		AudioSource hum = GameObject.Find ("Hukot").GetComponent<AudioSource> ();
		Assert.Equal (1.1f, hum.pitch, 3);
		Assert.Equal (0.425f, hum.volume, 3);
		Assert.Contains ("Tudum plays", Printed ());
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
		Run ("key D 0.1", "key D 0.1", "wait 0.7");
		Assert.False (Train.doorOpened);
		Run ("wait 0.2");
		Assert.True (Train.doorOpened);
		Run ("key W 2");
		Assert.NotNull (GameObject.Find ("GUI_DoorOpen"));
		Run ("key W 3");
		Assert.Equal (-100, Money);
		Assert.Equal ("Deaths:-100~", Subinfo);
		Assert.NotNull (GameObject.Find ("corpse(Clone)"));
		Assert.Contains ("Social: progress ACHIEVEMENT_FIRST_DEATH_ID 100", Printed ());
		Run ("key D 0.1");
		Assert.False (Train.doorOpened);
	}

	[Fact]
	public void AStationShowsItsNameLightsItsDotAndPansTheCamera ()
	{
		Level ("Prague", 1);
		Drive (KeyCode.W, () => !GameObject.Find ("MetroCollider").GetComponent<MetroCollider> ().inStation);
		Assert.Equal ("Náměstí Republiky", Text ("GUIStation"));
		Assert.True (GameObject.Find ("GUI_StationName_Background").GetComponent<GuiStation> ().displayed);
		Assert.Equal ("GUI_line currentDot", GameObject.Find ("GUI_line_dot1").GetComponent<GUITexture> ().texture.name);
		Run ("key S 1");
		Assert.True (GameObject.Find ("MainCamera").transform.position.x < Train.transform.position.x);
		Drive (KeyCode.W, () => GameObject.Find ("MetroCollider").GetComponent<MetroCollider> ().inStation);
		Assert.Equal ("GUI_line otherDot", GameObject.Find ("GUI_line_dot1").GetComponent<GUITexture> ().texture.name);
		Assert.Equal ("GUI_line currentLine", GameObject.Find ("GUI_line_line2").GetComponent<GUITexture> ().texture.name);
		Run ("wait 5");
		Assert.False (GameObject.Find ("GUI_StationName_Background").GetComponent<GuiStation> ().displayed);
	}

	[Fact]
	public void PassengersBoardAtTheDoorsAndOthersGetOff ()
	{
		Level ("Prague", 1);
		StopAt (1);
		int money = Money;
		Run ("key D 0.1", "wait 4.5");
		Assert.InRange (GameObject.FindGameObjectsWithTag ("passenger_out").Length, 12, 27);
		Run ("wait 4");
		int people = GameObject.Find ("GUIMoney").GetComponent<MoneyScript> ().nopeople;
		Assert.True (people > 0);
		Assert.Equal (money + 2 * people, Money);
		Assert.StartsWith ("People:+", Subinfo);
	}

	[Fact]
	public void TheTimetableCountsDownAndAStopCostsTheTimeLeft ()
	{
		Level ("Prague", 1);
		Assert.Equal ("10", Text ("GUITime"));
		Run ("wait 3.1");
		Assert.Equal ("7", Text ("GUITime"));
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
		for (int i = 0; i < 4; i++)
			StopAt (i);
		Assert.Equal (0, GameObject.Find ("GUIMoney").GetComponent<MoneyScript> ().nomissed);
		int money = Money;
		Drive (KeyCode.W, () => Train.transform.position.y < StationY (4) + 45);
		Assert.Equal (money - 30, Money);
		Assert.Equal ("Missed:-30~", Subinfo);
		Drive (KeyCode.W, () => !GameObject.Find ("GUI_stats_bck").GetComponent<GUIStats> ().statsShown);
		Assert.Equal ("1x -30~", Text ("missed"));
	}
}
