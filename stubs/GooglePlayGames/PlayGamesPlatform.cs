// Stand-in for the sign-in and achievement service (GooglePlayGames), which can't be had here: it keeps
// and prints the achievement steps it is given and answers with success.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		internal static readonly Dictionary<string, int> increments = new Dictionary<string, int> ();

		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform ();

		public static void InitializeInstance (BasicApi.PlayGamesClientConfiguration configuration) { }

		public static PlayGamesPlatform Activate () { return Instance; }

		public void IncrementAchievement (string achievementID, int steps, Action<bool> callback)
		{
			increments.TryGetValue (achievementID, out int count);
			increments [achievementID] = count + steps;
			Debug.Log ("PlayGames: increment " + achievementID + " to " + (count + steps));
			callback (true);
		}

		public void SignOut () { Debug.Log ("PlayGames: signed out"); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build () { return new PlayGamesClientConfiguration (); }
		}
	}
}
