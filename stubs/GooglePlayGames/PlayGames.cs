// Stand-in for the Google Play Games plug-in, a sign-in, leaderboard and achievement service that
// is not rebuilt: signing in always succeeds, and the scores and achievement progress sent to it
// are kept so they can be read.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string Email { get { return authenticated ? "player@example.com" : string.Empty; } }
		public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance;
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			double old;
			if (!progress.TryGetValue(achievementID, out old) || value > old) progress[achievementID] = value;
			callback(user.authenticated);
		}

		public void IncrementAchievement(string achievementID, int count, Action<bool> callback)
		{
			int old;
			steps.TryGetValue(achievementID, out old);
			steps[achievementID] = old + count;
			callback(user.authenticated);
		}
	}
}
