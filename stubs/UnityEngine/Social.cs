// Stand-in for the engine's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): it
// forwards to the active platform, which a platform SDK sets; before that a local user who is not
// signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		long value { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		ILeaderboard CreateLeaderboard();
		void ShowLeaderboardUI();
	}

	class LocalPlatform : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }
		public string userName { get { return ""; } }
		/// <summary>
		/// Sign-in always fails here, while Unity's own local platform signs its user in and gives
		/// leaderboard objects, not null.
		/// </summary>
		public void Authenticate(Action<bool> callback) { callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public void ReportProgress(string id, double progress, Action<bool> callback) { callback(false); }
		public ILeaderboard CreateLeaderboard() { return null; }
		public void ShowLeaderboardUI() { }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active = new LocalPlatform();

		public static ISocialPlatform Active
		{
			get { return active; }
			set { active = value ?? new LocalPlatform(); }
		}

		public static ILocalUser localUser { get { return active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { active.ReportScore(score, board, callback); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { active.ReportProgress(id, progress, callback); }
		public static ILeaderboard CreateLeaderboard() { return active.CreateLeaderboard(); }
		public static void ShowLeaderboardUI() { active.ShowLeaderboardUI(); }
	}
}
