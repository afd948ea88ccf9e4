// Stand-in for the Google Play Games plug-in, a sign-in and leaderboard service that is not rebuilt: sign-in
// succeeds, the best score reported to each board is kept, and a shown board is printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("Play Games: signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated && (!boards.TryGetValue(board, out long best) || score > best))
				boards[board] = score;
			callback(authenticated);
		}

		public void ShowLeaderboardUI(string board) { Console.WriteLine("Play Games: leaderboard " + board + ", best " + boards[board]); }
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}
