using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each from a fresh world.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// A fresh world from the start (the host program), with its printed lines kept.
public abstract class World : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter ();

	protected World ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", null);
		Console.SetOut (output);
		Program.Start ();
	}

	public void Dispose () { Console.SetOut (console); }

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Program.Execute (line);
	}

	// Saved settings, as pairs of key and value.
	protected static void Prefs (params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2)
			if (pairs [i + 1] is int n)
				PlayerPrefs.SetInt ((string)pairs [i], n);
			else
				PlayerPrefs.SetString ((string)pairs [i], (string)pairs [i + 1]);
	}

	// Loads a level with the seed given for Random and taps its tutorial away.
	protected static void Level (string level, int seed, params object[] pairs)
	{
		Prefs (pairs);
		Application.LoadLevel (level);
		UnityEngine.Random.InitState (seed);
		Run ("wait 0.1", "tap GUITutorial");
	}

	protected static string Level () { return Application.loadedLevelName; }

	protected static string Text (string name)
	{
		GameObject g = GameObject.Find (name);
		return g.GetComponent<GUIText> ()?.text ?? g.GetComponent<TextMesh> ().text;
	}

	protected static string Sprite (string name) { return GameObject.Find (name).GetComponent<SpriteRenderer> ().sprite.name; }

	protected static Controller Train { get { return GameObject.Find ("Metro").GetComponent<Controller> (); } }

	protected static int Money { get { return GameObject.Find ("GUIMoney").GetComponent<MoneyScript> ().money; } }

	// Drives to the station of that index and stops in it: full speed, then the brake held until 0.
	protected static void StopAt (int station)
	{
		Drive (KeyCode.W, () => Train.transform.position.y < Scenes.firstStation + Scenes.stationGap * station - 44);
		Drive (KeyCode.S, () => Train.v > 0);
	}

	protected static void Drive (KeyCode key, Func<bool> condition)
	{
		Host.SetKey (key, true);
		for (int frame = 0; condition (); frame++) {
			Assert.True (frame < 6000, "still driving after 200 s");
			Host.Step ();
		}
		Host.SetKey (key, false);
		Host.Step ();
	}

	// The output since the last call.
	protected string Printed ()
	{
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}
}
