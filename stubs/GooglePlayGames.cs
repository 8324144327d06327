// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi), a sign-in and leaderboard service
// that is not rebuilt: once activated it signs a local player in, keeps the best score per leaderboard while
// signed in, and prints the leaderboards.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		bool signedIn;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance => instance;

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			signedIn = Social.Active == this;
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn && (!scores.ContainsKey(board) || scores[board] < score))
			{
				scores[board] = score;
			}
			callback(signedIn);
		}

		public void ShowLeaderboardUI()
		{
			foreach (var board in scores)
			{
				Console.WriteLine("[Play Games stand-in] leaderboard " + board.Key + ": local player " + board.Value);
			}
		}
	}
}
