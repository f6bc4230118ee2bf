// The host's scenes: what the engine's editor would hold. Each screen is built when its level is loaded,
// with the objects, names, tags, parents, components and inspector values that the scripts look up.
// No art: every sprite, texture and clip is a blank placeholder named after its object and field.
using System;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store.Example;
using UnityEngine;

public static class Scenes
{
	// Each city's stations in line order, named as MetroCollider's "es..." branches name them.
	static readonly Dictionary<string, string[]> lines = new Dictionary<string, string[]> {
		{ "Prague", new[] { "NamestiRepubliky", "Mustek", "NarodniTrida", "Andel", "Florenc" } },
		{ "Paris", new[] { "MontBien", "StMichel", "Chatelet", "GDeLyon", "Republique", "GDuNord", "StLazare" } },
		{ "London", new[] { "Heathrow", "Hydepark", "Bond", "Oxford", "Picadilly", "Waterloo", "Russel", "KingsCross", "Bank" } },
		{ "New York", new[] { "Flushing", "Lexington", "GrandCentral", "Herald", "Times", "Penn", "Union", "Canal", "Wall", "Borough", "Atlantic" } },
		{ "Moscow", new[] { "Belorusskaya", "Novoslobodskaya", "ProspektMira", "Komsomolskaya", "Kurskaya", "Taganskaya", "Paveletskaya", "Dobrininskaya", "Oktyabrskaya", "Kievskaya", "Krasnopresnenskaya" } },
	};

	static readonly Dictionary<string, string> decoys = new Dictionary<string, string> {
		{ "Prague", "MetroFakePraha" }, { "Paris", "MetroFakeParis" }, { "London", "MetroFakePraha" }, { "New York", "MetroFakeNewYork" }, { "Moscow", "MetroFakeMoscow" },
	};

	public const float firstStation = 220, stationGap = 300;

	public static void Register ()
	{
		Host.Scenes ["splash"] = () => {
			Place ("Splash", null, 0.5f, 0.5f, typeof (GUITexture), typeof (SplashScreen));
			Place ("AdManager", null, 0, 0, typeof (AdManager));
		};
		Host.Scenes ["menu"] = () => {
			MainCamera (null, 0, 1.5f, 1 / (720f / 1280), typeof (Animator), typeof (CameraMenu));
			string[] buttons = { "Continue", "NewGame", "More", "Cities" };
			for (int i = 0; i < buttons.Length; i++)
				Button (buttons [i], null, 0, -0.2f - 0.3f * i);
			buttons = new[] { "SoundSwitch", "Achievements", "Leaderboards", "SignInOut" };
			for (int i = 0; i < buttons.Length; i++)
				Button (buttons [i], null, -0.75f + 0.5f * i, -1.9f);
			Place ("Overlay", null, 0, 0, typeof (GUITexture), typeof (OverlayScript));
			// PassengersInMenu walks and mirrors a walker by its scale of 1.5.
			foreach (string walker in new[] { "passenger_4_in", "passenger_6_in" })
				Place (walker, null, 0, 0, typeof (SpriteRenderer), typeof (Animator), typeof (PassengersInMenu)).transform.localScale = new Vector3 (1.5f, 1.5f, 1);
		};
		Host.Scenes ["More"] = () => {
			MainCamera (null, 0, 0, 1 / (720f / 1280));
			Size (Place ("TorriVia", null, 0, 1, typeof (Collider), typeof (MoreScript)), 1.6f, 0.25f);
			Size (Place ("Email", null, 0, 0.5f, typeof (Collider), typeof (MoreScript)), 1.6f, 0.25f);
			Button ("more_MainMenu", null, 0, -0.5f);
			Button ("more_HideAds", null, 0, -1, typeof (IAPManager));
		};
		Host.Scenes ["cities"] = () => {
			MainCamera (null, 0, 0, 1 / (720f / 1280));
			GameObject strip = Place ("Cities", null, 0, 0, typeof (Collider), typeof (Scrollable));
			strip.GetComponent<Collider> ().size = new Vector3 (10, 1.5f, 1);
			strip.GetComponent<Collider> ().center = new Vector3 (4, 0, 0);
			string[] cities = { "prague_cities", "paris_cities", "london_cities", "newyork_cities", "moscow_cities" };
			for (int i = 0; i < cities.Length; i++) {
				GameObject city = Place (cities [i], strip, 2 * i, 0, typeof (SpriteRenderer), typeof (CitiesUnlocker));
				city.GetComponent<CitiesUnlocker> ().darkColor = new Color (0.3f, 0.3f, 0.3f);
				Place ("lock", city, 0, 0, typeof (SpriteRenderer));
			}
			Place ("arrow_left", null, -0.8f, 0, typeof (SpriteRenderer));
			Place ("arrow_right", null, 0.8f, 0, typeof (SpriteRenderer));
			Place ("Overlay", null, 0, 0, typeof (GUITexture), typeof (OverlayScript));
		};
		Host.Scenes ["PreGame"] = () => {
			MainCamera (null, 0, 0, 1 / (720f / 1280), typeof (CameraPregame));
			Place ("Sign", null, 0, 1.3f, typeof (TextMesh), typeof (Znacka_name));
			Place ("CurrentMoney", null, 0, 1, typeof (TextMesh), typeof (MoneyScript));
			string[,] items = { { "Upgrade Max Speed", "MaxSpeed" }, { "Upgrade Brakes", "Brakes" }, { "Buy Plane Ticket", "Ticket" } };
			for (int i = 0; i < 3; i++) {
				GameObject button = Place (items [i, 1], Place (items [i, 0], null, 0, 0.5f - 0.4f * i), 0, 0, typeof (SpriteRenderer), typeof (Collider), typeof (UpgradeTrain));
				Size (button, 1.6f, 0.3f);
				Place ("price", button, 0.5f, 0, typeof (TextMesh), typeof (MeshRenderer));
			}
			Button ("Play_pregame", null, 0, -1);
			Place ("Overlay", null, 0, 0, typeof (GUITexture), typeof (OverlayScript));
		};
		Host.Scenes ["PlaneTicket"] = () => {
			MainCamera (null, 0, 0, 1 / (720f / 1280));
			Place ("Destination", null, 0, 0.5f, typeof (TextMesh), typeof (Destination));
			Button ("Continue_planeTicket", null, 0, -0.5f);
			Place ("Overlay", null, 0, 0, typeof (GUITexture), typeof (OverlayScript));
		};
		Host.Scenes ["Fired"] = () => {
			MainCamera (null, 0, 0, 1 / (720f / 1280));
			Button ("Continue_Fired", null, 0, -0.5f);
		};
		Host.Scenes ["Congratulations"] = () => {
			MainCamera (null, 0, 0, 1 / (720f / 1280));
			Button ("Continue_congrats", null, 0, -0.5f);
			Button ("Vote_congrats", null, 0, -1);
		};
		foreach (string city in lines.Keys) {
			Host.Scenes [city] = () => Level (city, lines [city]);
			Host.Scenes [city + "_reversed"] = () => Level (city, lines [city].Reverse ().ToArray ());
		}
	}

	// A city's level: the train moves up the y axis past its stations; the GUI stands in screen fractions.
	static void Level (string city, string[] stations)
	{
		GameObject passengerIn = Passenger ("passenger_in"), passengerOut = Passenger ("passenger_out");
		GameObject corpse = Add (Host.Prefab ("corpse"), typeof (SpriteRenderer));
		GameObject jumper = Place ("jumper", Host.Prefab ("passenger_S"), 0, 0, typeof (SpriteRenderer), typeof (Animator), typeof (Collider), typeof (PassengerS));
		Size (jumper, 1, 2).GetComponent<PassengerS> ().passengerOut = passengerOut;

		GameObject metro = Place ("Metro", null, 0, 0, typeof (Controller), typeof (AudioSource), typeof (StationMissedScript), typeof (BombTerrorist), typeof (MetroSkinChanger));
		MetroCollider mc = Size (Place ("MetroCollider", metro, 0, 0, typeof (Collider), typeof (MetroCollider)), 3, 20).GetComponent<MetroCollider> ();
		mc.fakeMetro = Decoy (decoys [city], "FakeMetro", passengerOut);
		mc.fakeMetroTunnel = Decoy ("MetroFakeTunnel", "FakeMetroTunnel", passengerOut);
		GameObject vagons = Place ("Vagons", metro, 0, 0, typeof (Animator), typeof (FallingPassengers));
		vagons.GetComponent<FallingPassengers> ().corpse = corpse;
		foreach (string part in new[] { "metro_side", "metro_doorL", "metro_doorR", "metro_1pix", "metro_2pix" })
			Place (part, vagons, 0, 0, typeof (SpriteRenderer));
		for (int i = 0; i < 3; i++) {
			Place ("Explosion", vagons, 0, 6 * i - 6, typeof (Animator), typeof (Kaboom)).tag = "Explosion";
			Place ("di" + (i + 1), metro, -2, 6 * i - 6);
			Place ("ii" + (i + 1), metro, 0, 6 * i - 6, typeof (Collider), typeof (SpawnOutPassengers)).GetComponent<SpawnOutPassengers> ().passengersOut = new[] { passengerOut };
		}
		CameraStation cs = MainCamera (metro, 0, 15, 40, typeof (CameraStation)).GetComponent<CameraStation> ();
		cs.yOffset = 15;
		cs.bottomOfTheMap = -50;

		GameObject gui = Place ("GUI", null, 0, 0);
		GameObject header = Place ("GUI_header", gui, 0, 0, typeof (GUITexture), typeof (GUIAlign));
		GameObject pauseButton = Place ("GUI_pauseButton", gui, 0, 0, typeof (GUITexture), typeof (GUIAlign));
		Place ("GUI_DoorOpen", gui, 0, 0, typeof (GUITexture), typeof (GUIAlign));
		Place ("Subinfo_text", Place ("GUI_header_subinfo", gui, 0, 0, typeof (GUITexture), typeof (GUIAlign), typeof (GUIHeader_subinfo)), 0, 0, typeof (GUIText));
		GameObject line = Place ("GUI_line", gui, 0, 0, typeof (GUI_line));
		for (int k = 1; k <= 11; k++) {
			GameObject dot = Place ("GUI_line_dot" + k, line, 0, 0, typeof (GUITexture));
			dot.tag = "GUI_line_dot";
			dot.GetComponent<GUITexture> ().pixelInset = new Rect (0, -26 * (k - 1), 0, 0);
			dot.GetComponent<GUITexture> ().enabled = k == 1;
			if (k == 1)
				continue;
			GameObject link = Place ("GUI_line_line" + k, line, 0, 0, typeof (GUITexture));
			link.tag = "GUI_line_line";
			link.GetComponent<GUITexture> ().pixelInset = new Rect (0, 13 - 26 * (k - 1), 0, 0);
			link.GetComponent<GUITexture> ().enabled = false;
		}
		Place ("GUI_StationName_Background", gui, 0, 0, typeof (GUITexture), typeof (GuiStation));
		Place ("GUIWarning", gui, 0, 0, typeof (GUITexture), typeof (GUIWarning));
		GUITutorial tutorial = Place ("GUITutorial", gui, 0, 0, typeof (GUITexture), typeof (GUITutorial)).GetComponent<GUITutorial> ();
		// The stats card is a root of its own: Controller finds it on every Escape, also while GUI is off.
		GameObject stats = Place ("GUI_stats_bck", null, 0.5f, 0.5f, typeof (GUITexture), typeof (Animator), typeof (GUIStats));
		Place ("Continue_stats", gui, 0.5f, 0.5f, typeof (GUITexture), typeof (GUIStats));
		foreach (string label in new[] { "City", "People:", "Time:", "Missed:", "Events:", "Deaths:", "Total:", "people", "time", "missed", "events", "deaths", "total" })
			Place (label, stats, 0, 0, typeof (GUIText), typeof (GUIStats));

		GameObject texts = Place ("GUITexts", null, 0, 0);
		Place ("GUIMoney", texts, 0.8f, 0, typeof (GUIText), typeof (MoneyScript), typeof (GUITextAlign));
		Place ("GUISpeed", texts, 0.1f, 0, typeof (GUIText), typeof (GUISpeed), typeof (GUITextAlign));
		Place ("GUITime", texts, 0.5f, 0, typeof (GUIText), typeof (GuiTime), typeof (GUITextAlign));
		Place ("GUIStation", texts, 0, 0, typeof (GUIText), typeof (GUITextAlign));
		Place ("WarningText", texts, 0, 0, typeof (GUIText));
		Place ("GUIBombTime", texts, 0.5f, 0, typeof (GUIText), typeof (GUITextAlign));
		tutorial.header = header;
		tutorial.line = line;
		tutorial.stats = stats;
		tutorial.pausebutton = pauseButton;
		tutorial.guitexts = texts;

		// The door button covers the left half (with the pause button inside it), up and down the right.
		GameObject controls = Place ("TouchControls", null, 0, 0);
		Place ("OpenDoor", controls, 0, 0, typeof (GUITexture)).GetComponent<GUITexture> ().pixelInset = new Rect (0, 0, 360, 1280);
		Place ("Up", controls, 0, 0, typeof (GUITexture)).GetComponent<GUITexture> ().pixelInset = new Rect (360, 640, 360, 640);
		Place ("Down", controls, 0, 0, typeof (GUITexture)).GetComponent<GUITexture> ().pixelInset = new Rect (360, 0, 360, 640);

		GameObject pause = Place ("PauseMenu", null, 1000, 0, typeof (SpriteRenderer), typeof (GUIPauseMenu));
		pause.GetComponent<GUIPauseMenu> ().transparentColor = new Color (0, 0, 0, 0);
		pause.GetComponent<GUIPauseMenu> ().finalColor = new Color (0, 0, 0, 0.6f);
		Size (Button ("pausemenu_continue", pause, 0, 8), 10, 4);
		Size (Button ("pausemenu_mainMenu", pause, 0, 0), 10, 4);
		Size (Button ("pausemenu_soundSwitch", pause, 0, -8), 10, 4);
		Place ("GamePaused", pause, 0, 20, typeof (SpriteRenderer), typeof (GUIPauseMenu));
		Place ("Hukot", null, 0, 0, typeof (AudioSource), typeof (SFXScript));
		Place ("Tudum", null, 0, 0, typeof (AudioSource), typeof (SFXScript));
		Place ("AchievementCounter", null, 0, 0, typeof (AchievementsScript));
		Place ("OverlayGame", null, 0, 0, typeof (GUITexture), typeof (OverlayScript));
		// The overlay's box lies above the jumper it is moved to, so a tap reaches either of the two.
		Size (Place ("Sebevrah_overlay", null, -1000, 0, typeof (Collider), typeof (SebevrahTutorial)), 8, 8).GetComponent<Collider> ().center = new Vector3 (0, 10, 0);
		Place ("Brake!", null, -1000, 50, typeof (SpriteRenderer), typeof (SortingLayerScript));
		Place ("TapOnJumper", null, -1000, 100, typeof (SpriteRenderer), typeof (SortingLayerScript));

		for (int i = 0; i < stations.Length; i++) {
			float y = firstStation + stationGap * i;
			GameObject station = Size (Place (stations [i], null, -8, y, typeof (Collider), typeof (Animator)), 20, 60);
			station.tag = "station";
			GameObject es = Size (Place ("es" + stations [i], station, -1, -90, typeof (Collider), typeof (SpawnInPassengers)), 20, 60);
			es.tag = "es";
			SpawnInPassengers spawn = es.GetComponent<SpawnInPassengers> ();
			spawn.passengersIn = new[] { passengerIn };
			spawn.passengersS = new[] { jumper.transform.parent.gameObject };
			spawn.xUvnitr = 2;
			spawn.xVenku = 6;
			spawn.xUvnitrSchody = 4;
			spawn.yUvnitr = 5;
			spawn.yVenku = 25;
			spawn.prvniStanice = i == 0;
			spawn.konecnaStanice = i == stations.Length - 1;
			spawn.meziStanice = city == "Paris" && i > 0 && i < stations.Length - 1;
			spawn.LondonStanice = city == "London";
			spawn.schodyVeStanici = stations [i] == "NarodniTrida";
			foreach (int side in new[] { -1, 1 }) {
				Place ("Escalator_in", station, -2, 80 * side).tag = "Escalator_in";
				Size (Place ("Escalator_in_end", station, -2, 50 * side, typeof (Collider)), 4, 2);
				Place ("ei_top_out", station, 4 + side, 30 + side).tag = "Escalator_out";
				Place ("ei_bot_out", station, 4 + side, -30 - side).tag = "Escalator_out";
				Size (Place ("Escalator_out_end", station, 4, 45 * side, typeof (Collider)), 8, 2);
				Size (Place ("Escalator_end", station, 0, 46 * side, typeof (Collider)), 20, 2);
			}
			Place ("FakeMetroSpawn", station, -8, 0).tag = "FakeMetroSpawn";
			if (spawn.schodyVeStanici) {
				Place ("wayToEscalator", station, 3, 0);
				foreach (int side in new[] { -1, 1 }) {
					string end = side < 0 ? "b" : "t";
					Size (Place ("schody_main_" + end, station, 4, 10 * side, typeof (Collider)), 2, 2).tag = "Schody_main";
					Size (Place ("schody_1_" + end, station, -4, 7.5f * side, typeof (Collider)), 1, 15).tag = "Schody_1";
					Size (Place ("schody_2", station, -4, 25 * side, typeof (Collider)), 4, 1);
				}
				Size (Place ("schody_3", station, -12, -40, typeof (Collider)), 2, 2);
			}
		}
		Size (Place ("MapEnd", null, 0, firstStation + stationGap * (stations.Length - 1) + 80, typeof (Collider)), 20, 10);
	}

	// Places an object under its parent at (x, y) with its components; asset fields left empty get blank
	// placeholders.
	static GameObject Place (string name, GameObject parent, float x, float y, params Type[] components)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3 (x, y, 0);
		return Add (g, components);
	}

	static GameObject Add (GameObject g, params Type[] components)
	{
		foreach (Type type in components) {
			Component c = g.AddComponent (type);
			foreach (var f in type.GetFields ().Where (f => f.GetValue (c) == null))
				if (f.FieldType == typeof (Sprite))
					f.SetValue (c, new Sprite (g.name + " " + f.Name));
				else if (f.FieldType == typeof (Texture))
					f.SetValue (c, new Texture (g.name + " " + f.Name));
				else if (f.FieldType == typeof (AudioClip))
					f.SetValue (c, new AudioClip (g.name + " " + f.Name));
		}
		return g;
	}

	static GameObject Size (GameObject g, float width, float height)
	{
		g.GetComponent<Collider> ().size = new Vector3 (width, height, 1);
		return g;
	}

	static GameObject MainCamera (GameObject parent, float x, float y, float size, params Type[] components)
	{
		GameObject camera = Place ("MainCamera", parent, x, y, components.Prepend (typeof (Camera)).ToArray ());
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3 (x, y, -10);
		camera.GetComponent<Camera> ().orthographicSize = size;
		return camera;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, params Type[] extra)
	{
		GameObject button = Place (name, parent, x, y, new[] { typeof (SpriteRenderer), typeof (Animator), typeof (Collider), typeof (ClickButtons) }.Concat (extra).ToArray ());
		return Size (button, 0.45f, 0.25f);
	}

	static GameObject Passenger (string tag)
	{
		GameObject p = Size (Add (Host.Prefab (tag), typeof (SpriteRenderer), typeof (Animator), typeof (Collider), typeof (PassengerMover), typeof (PassengerToStairs)), 1, 2);
		p.tag = tag;
		p.GetComponent<PassengerToStairs> ().enabled = false;
		return p;
	}

	// A decoy train: its MetroFake child, tagged for the station or the tunnel, and its door points.
	static GameObject Decoy (string name, string tag, GameObject passengerOut)
	{
		GameObject decoy = Host.Prefab (name);
		GameObject train = Place (tag, decoy, 0, 0, typeof (SpriteRenderer), typeof (MetroFake));
		train.tag = tag;
		train.GetComponent<MetroFake> ().passengersOut = new[] { passengerOut };
		// The tunnel decoy comes the other way down its track.
		if (tag == "FakeMetroTunnel")
			train.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 180));
		for (int i = 1; i <= 3; i++) {
			Place ("di" + i + "Fake", decoy, 2, 6 * i - 12);
			Place ("ii" + i + "Fake", decoy, 0, 6 * i - 12);
		}
		return decoy;
	}
}
