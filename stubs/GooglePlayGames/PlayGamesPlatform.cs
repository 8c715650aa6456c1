// Stand-in for the Google Play Games plugin's platform: sign-in, achievements, leaderboards, events and saved games, kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		// Host settings
		public static bool signInFails;     // Authenticate calls back false and stays signed out
		public static bool readFails;       // ReadBinaryData calls back InternalError
		public static string savedGamesPath = "SavedGames.saves";   // slots file; null keeps them in memory only

		// What the service received (read by hosts and tests)
		public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>(); // best progress per achievement
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();           // best score per board
		public static readonly Dictionary<string, int> increments = new Dictionary<string, int>();         // steps per incremental achievement
		public static readonly Dictionary<string, uint> events = new Dictionary<string, uint>();           // count per event
		public static readonly List<string> screensShown = new List<string>();  // "leaderboards", "leaderboard:<id>", "achievements"

		class PlayUser : ILocalUser
		{
			public bool signedIn;
			public bool authenticated { get { return signedIn; } }
			public void Authenticate(Action<bool> callback)
			{
				if (!signedIn && !signInFails) signedIn = true;
				if (callback != null) callback(signedIn);
			}
		}

		static PlayGamesPlatform instance;

		PlayGamesClientConfiguration config = PlayGamesClientConfiguration.DefaultConfiguration;
		readonly PlayUser user = new PlayUser();
		readonly IEventsClient eventsClient;
		readonly ISavedGameClient savedGameClient;

		PlayGamesPlatform()
		{
			eventsClient = new EventsClient(this);
			savedGameClient = new SavedGameClient(this);
		}

		// Made on first use if InitializeInstance was not called.
		public static PlayGamesPlatform Instance
		{
			get { if (instance == null) instance = new PlayGamesPlatform(); return instance; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Instance.config = configuration;
		}

		// Makes Play Games the platform behind UnityEngine.Social.
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		// Back to the start: signed-out local platform, no instance, settings off, records and slots cleared.
		public static void ResetStandIn()
		{
			Social.Active = new Local();
			instance = null;
			signInFails = false;
			readFails = false;
			achievements.Clear();
			scores.Clear();
			increments.Clear();
			events.Clear();
			screensShown.Clear();
			SavedGameClient.ForgetSlots();
		}

		public ILocalUser localUser { get { return user; } }

		internal bool SignedIn { get { return user.signedIn; } }

		public void SignOut() { user.signedIn = false; }

		public IEventsClient Events { get { return eventsClient; } }

		public ISavedGameClient SavedGame
		{
			get
			{
				if (!config.IsSavingGames)
					throw new InvalidOperationException("Saved games were not enabled in the PlayGamesClientConfiguration.");
				return savedGameClient;
			}
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!SignedIn) { Answer(callback, false); return; }
			double old;
			if (!achievements.TryGetValue(achievementID, out old) || progress > old) achievements[achievementID] = progress;
			Answer(callback, true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!SignedIn) { Answer(callback, false); return; }
			long old;
			if (!scores.TryGetValue(board, out old) || score > old) scores[board] = score;
			Answer(callback, true);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (!SignedIn) { Answer(callback, false); return; }
			int old;
			increments.TryGetValue(achievementID, out old);
			increments[achievementID] = old + steps;
			Answer(callback, true);
		}

		public void ShowAchievementsUI() { Show("achievements"); }

		public void ShowLeaderboardUI() { Show("leaderboards"); }

		public void ShowLeaderboardUI(string leaderboardId) { Show("leaderboard:" + leaderboardId); }

		void Show(string screen)
		{
			if (!SignedIn) return;
			screensShown.Add(screen);
			Console.WriteLine("[Play Games] showing " + screen);
		}

		static void Answer(Action<bool> callback, bool ok) { if (callback != null) callback(ok); }
	}
}
