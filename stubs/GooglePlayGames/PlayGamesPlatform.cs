// Stand-in for Google Play Games' social platform: signs in a stand-in player while online and
// keeps leaderboard bests and achievement progress in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		const string StandInPlayerName = "PlayTester";

		static PlayGamesPlatform instance;
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static bool DebugLogEnabled { get; set; }

		// Best reported score per leaderboard id.
		public static IReadOnlyDictionary<string, long> Scores { get { return scores; } }
		// Progress per achievement id: 0 revealed, 100 unlocked; increments add steps.
		public static IReadOnlyDictionary<string, double> Achievements { get { return achievements; } }

		PlayGamesClientConfiguration configuration;
		readonly PlayGamesLocalUser user;

		PlayGamesPlatform(PlayGamesClientConfiguration config)
		{
			configuration = config ?? new PlayGamesClientConfiguration.Builder().Build();
			user = new PlayGamesLocalUser();
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform(null);
				}
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			if (instance == null)
			{
				instance = new PlayGamesPlatform(config);
			}
			else
			{
				instance.configuration = config ?? instance.configuration;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			UnityEngine.Social.Active = Instance;
			Log("activated, invitation handler " + (instance.configuration.InvitationDelegate != null ? "set" : "not set"));
			return instance;
		}

		public ILocalUser localUser { get { return user; } }

		internal bool CanReach
		{
			get { return user.authenticated && Application.internetReachability != NetworkReachability.NotReachable; }
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = CanReach;
			if (ok)
			{
				long best;
				if (!scores.TryGetValue(board, out best) || score > best)
				{
					scores[board] = score;
				}
				Log("score " + score + " reported to " + board);
			}
			Answer(callback, ok);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = CanReach;
			if (ok)
			{
				double current;
				if (!achievements.TryGetValue(achievementID, out current) || progress > current)
				{
					achievements[achievementID] = progress;
				}
				Log("achievement " + achievementID + " at " + achievements[achievementID]);
			}
			Answer(callback, ok);
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback)
		{
			bool ok = CanReach;
			if (ok)
			{
				double current;
				achievements.TryGetValue(id, out current);
				achievements[id] = current + steps;
				Log("achievement " + id + " incremented to " + achievements[id]);
			}
			Answer(callback, ok);
		}

		public ILeaderboard CreateLeaderboard()
		{
			return new PlayGamesLeaderboard(this);
		}

		public void ShowLeaderboardUI()
		{
			// This only logs the stored bests, whereas the real platform opens its leaderboard
			// screen.
			if (!user.authenticated)
			{
				Debug.Log("PlayGames: leaderboard UI needs a signed-in player");
				return;
			}
			Debug.Log("PlayGames: leaderboards (" + scores.Count + ")");
			foreach (KeyValuePair<string, long> entry in scores)
			{
				Debug.Log("PlayGames:   " + entry.Key + ": " + entry.Value);
			}
		}

		public void SignOut()
		{
			user.SignOut();
			Log("signed out");
		}

		// Test hook: sets a leaderboard's stored best directly.
		public static void SeedScore(string board, long score)
		{
			scores[board] = score;
		}

		// Test hook: forgets the instance, scores and achievements, and restores the local platform.
		public static void Reset()
		{
			instance = null;
			scores.Clear();
			achievements.Clear();
			DebugLogEnabled = false;
			UnityEngine.Social.Active = null;
		}

		internal static long BestScore(string board)
		{
			long best;
			scores.TryGetValue(board ?? "", out best);
			return best;
		}

		internal static void Log(string message)
		{
			if (DebugLogEnabled)
			{
				Debug.Log("PlayGames: " + message);
			}
		}

		static void Answer(Action<bool> callback, bool ok)
		{
			if (callback != null)
			{
				callback(ok);
			}
		}

		class PlayGamesLocalUser : ILocalUser
		{
			bool signedIn;

			public bool authenticated { get { return signedIn; } }
			public string userName { get { return signedIn ? StandInPlayerName : ""; } }

			public void Authenticate(Action<bool> callback)
			{
				// Sign-in shows no account screen and succeeds exactly when the network is
				// reachable; the real platform runs its own sign-in flow.
				signedIn = Application.internetReachability != NetworkReachability.NotReachable;
				Log(signedIn ? "signed in as " + StandInPlayerName : "sign-in failed, no connection");
				Answer(callback, signedIn);
			}

			public void SignOut()
			{
				signedIn = false;
			}
		}

		class PlayGamesScore : IScore
		{
			public long value { get; private set; }

			public PlayGamesScore(long value)
			{
				this.value = value;
			}
		}

		class PlayGamesLeaderboard : ILeaderboard
		{
			readonly PlayGamesPlatform platform;

			public PlayGamesLeaderboard(PlayGamesPlatform platform)
			{
				this.platform = platform;
			}

			public string id { get; set; }
			public IScore localUserScore { get; private set; }

			public void LoadScores(Action<bool> callback)
			{
				bool ok = platform.CanReach;
				if (ok)
				{
					localUserScore = new PlayGamesScore(BestScore(id));
				}
				Answer(callback, ok);
			}
		}
	}
}
