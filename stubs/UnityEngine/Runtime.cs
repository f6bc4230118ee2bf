// Stand-in for the Unity engine (UnityEngine): time, screen, input, level loading, saved settings, the log
// and the engine's local social platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get { return (float)(Host.now - Host.levelStart); } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here; Unity reports the real resolution of the screen or window.
		/// </summary>
		public static int width = 720, height = 1280;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum KeyCode { None, D, S, W, Escape, Space }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// The host sets the keys held and the one touch (which is also the mouse, as on a phone).
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> (), last = new HashSet<KeyCode> ();
		internal static Touch[] current = new Touch[0];

		public static Touch[] touches { get { return current; } }
		public static int touchCount { get { return current.Length; } }
		public static bool anyKey { get { return held.Count > 0 || current.Length > 0; } }
		public static Vector3 mousePosition { get; internal set; }

		public static Touch GetTouch (int index) { return current [index]; }

		public static bool GetKey (KeyCode key) { return held.Contains (key); }

		public static bool GetKeyDown (KeyCode key) { return held.Contains (key) && !last.Contains (key); }

		public static bool GetKeyUp (KeyCode key) { return !held.Contains (key) && last.Contains (key); }

		/// <summary>
		/// The button number is ignored, and the end of the first touch counts as a release of any
		/// button; Unity tells the buttons apart.
		/// </summary>
		public static bool GetMouseButtonUp (int button) { return current.Length > 0 && current [0].phase == TouchPhase.Ended; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the next frame, as in the engine.
		public static void LoadLevel (string name) { Host.pendingLevel = name; }

		/// <summary>
		/// Only logs the address; Unity opens it with the system.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }

		/// <summary>
		/// Only logs; Unity closes the player, though not in the editor.
		/// </summary>
		public static void Quit () { Debug.Log ("Application.Quit"); }
	}

	// Kept in the file that PLAYERPREFS_FILE names, so the next run continues; in memory when it is unset.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();
		internal static string file;

		internal static void Load ()
		{
			values.Clear ();
			file = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE");
			if (!string.IsNullOrEmpty (file) && File.Exists (file))
				foreach (string[] f in File.ReadAllLines (file).Select (l => l.Split ('\t')))
					values [f [0]] = f [1] == "i" ? int.Parse (f [2]) : (object)f [2];
		}

		static void Save ()
		{
			if (!string.IsNullOrEmpty (file))
				File.WriteAllLines (file, values.Select (v => v.Key + "\t" + (v.Value is int ? "i" : "s") + "\t" + v.Value));
		}

		public static int GetInt (string key) { return values.TryGetValue (key, out object v) && v is int i ? i : 0; }

		public static string GetString (string key) { return values.TryGetValue (key, out object v) && v is string s ? s : ""; }

		public static void SetInt (string key, int value) { values [key] = value; Save (); }

		public static void SetString (string key, string value) { values [key] = value; Save (); }

		public static void DeleteAll () { values.Clear (); Save (); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// The engine's local platform: the user signs in, and what is reported is kept and printed.
	public static class Social
	{
		internal static Dictionary<string, double> progress = new Dictionary<string, double> ();
		internal static Dictionary<string, long> scores = new Dictionary<string, long> ();

		public static ILocalUser localUser { get; } = new LocalUser ();

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Social.progress [achievementID] = progress;
			Debug.Log ("Social: progress " + achievementID + " " + progress);
			callback (true);
		}

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			scores [board] = score;
			Debug.Log ("Social: score " + board + " " + score);
			callback (true);
		}

		public static void ShowAchievementsUI ()
		{
			Debug.Log ("Social: achievements " + string.Join (", ", progress.Select (p => p.Key + " " + p.Value)));
		}

		public static void ShowLeaderboardUI ()
		{
			Debug.Log ("Social: leaderboards " + string.Join (", ", scores.Select (p => p.Key + " " + p.Value)));
		}

		class LocalUser : ILocalUser
		{
			public void Authenticate (Action<bool> callback)
			{
				Debug.Log ("Social: signed in");
				callback (true);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}
}
