// The host program: does the engine's part for the game's scripts. It loads the first screen, steps the
// frames at a fixed rate on a phone's portrait screen, and reads typed commands from standard input, one a
// line. Settings: PLAYERPREFS_FILE (the saved game) and RANDOM_SEED (so a run can be repeated).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string usage = "commands: wait S | key K S | tap NAME | hold NAME S | drag NAME DX | show [NAME] | quit";

	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null && Execute (line)) {
		}
	}

	// A fresh world that opens on "splash".
	public static void Start ()
	{
		Host.Reset ();
		if (Host.Scenes.Count == 0)
			Scenes.Register ();
		string seed = Environment.GetEnvironmentVariable ("RANDOM_SEED");
		UnityEngine.Random.InitState (string.IsNullOrEmpty (seed) ? Environment.TickCount : int.Parse (seed));
		Screen.width = 720;
		Screen.height = 1280;
		Application.LoadLevel ("splash");
		Host.Step ();
	}

	public static bool Execute (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string name = string.Join (" ", words.Skip (1).Take (words.Length - 2));
		float number;
		bool last = float.TryParse (words.Last (), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		KeyCode key;
		Vector2? point = null;
		if (words [0] == "quit")
			return false;
		if (words [0] == "show" && words.Length > 1)
			Show (string.Join (" ", words.Skip (1)));
		else if (words [0] == "show")
			Show ();
		else if (words [0] == "wait" && words.Length == 2 && last)
			Wait (number);
		else if (words [0] == "key" && words.Length == 3 && last && Enum.TryParse (words [1], true, out key)) {
			Host.SetKey (key, true);
			Wait (number);
			Host.SetKey (key, false);
			Host.Step ();
		} else if (words [0] == "tap" && words.Length > 1) {
			if ((point = Point (string.Join (" ", words.Skip (1)))) != null) {
				Host.SetTouch (point);
				Host.Step ();
				Host.SetTouch (null);
				Host.Step ();
			}
		} else if (words [0] == "hold" && words.Length > 2 && last) {
			if ((point = Point (name)) != null) {
				Host.SetTouch (point);
				Wait (number);
				Host.SetTouch (null);
				Host.Step ();
			}
		} else if (words [0] == "drag" && words.Length > 2 && last) {
			// Moves in ten steps and holds still a frame before the release, so nothing is flung.
			if ((point = Point (name)) != null) {
				for (int i = 0; i <= 10; i++) {
					Host.SetTouch (new Vector2 (point.Value.x + number * i / 10, point.Value.y));
					Host.Step ();
				}
				Host.Step ();
				Host.SetTouch (null);
				Host.Step ();
			}
		} else
			Console.WriteLine (usage);
		return true;
	}

	static void Wait (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds / Host.frameTime); i++)
			Host.Step ();
	}

	// A GUITexture's rect centre, else the object's collider or position through the camera.
	static Vector2? Point (string name)
	{
		GameObject g = GameObject.Find (name);
		if (g == null) {
			Console.WriteLine ("no active object named " + name);
			return null;
		}
		GUITexture t = g.GetComponent<GUITexture> ();
		if (t != null) {
			Vector3 p = g.transform.position;
			return new Vector2 (p.x * Screen.width + t.pixelInset.x + t.pixelInset.width / 2, p.y * Screen.height + t.pixelInset.y + t.pixelInset.height / 2);
		}
		Collider c = g.GetComponent<Collider> ();
		return UnityEngine.Camera.main.WorldToScreenPoint (g.transform.position + (c != null ? c.center : new Vector3 (0, 0, 0)));
	}

	// The level's name, the text of every active GUIText and TextMesh, and the saved settings.
	static void Show ()
	{
		Console.WriteLine ("level: " + Application.loadedLevelName);
		foreach (GameObject g in Host.Active ()) {
			string text = g.GetComponent<GUIText> ()?.text ?? g.GetComponent<TextMesh> ()?.text;
			if (!string.IsNullOrEmpty (text) && g.GetComponent<MeshRenderer> ()?.enabled != false)
				Console.WriteLine ("  " + g.name + ": " + text.Replace ("\n", " "));
		}
		Console.WriteLine ("prefs: " + string.Join (", ", PlayerPrefs.values.OrderBy (v => v.Key).Select (v => v.Key + "=" + v.Value)));
	}

	// An active object's position in the world, to follow what moves.
	static void Show (string name)
	{
		GameObject g = GameObject.Find (name);
		if (g == null)
			Console.WriteLine ("no active object named " + name);
		else
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0} at ({1:0.###}, {2:0.###})", name, g.transform.position.x, g.transform.position.y));
	}
}
