// Stand-in for the Java class com.wits.leaderboard.Leaderboard (sign-in, leaderboard and achievements,
// a sign-in service), which AndroidLeaderboardClient reaches by name. One instance keeps the sign-in,
// the best score submitted per leaderboard and the unlocked achievements, calls its listener proxy
// back as the Java side does, and logs what a user would see.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;

namespace com.wits.leaderboard
{
	public class Leaderboard
	{
		static Leaderboard leaderboard;
		AndroidJavaProxy listener;
		bool signedIn;
		public readonly Dictionary<string, int> scores = new Dictionary<string, int>();
		public readonly List<string> achievements = new List<string>();

		public static Leaderboard getInstance(AndroidJavaProxy listener)
		{
			leaderboard ??= new Leaderboard();
			leaderboard.listener = listener;
			return leaderboard;
		}

		public void signIn()
		{
			signedIn = true;
			Log.Add("signed in");
			listener?.Invoke("onConnected", new object[] { "Player", false, "", false, "" });
		}

		public void signOut()
		{
			signedIn = false;
			Log.Add("signed out");
		}

		public bool isSignedIn() => signedIn;

		/// <summary>Keeps the best score of a leaderboard; only while signed in.</summary>
		public bool updateScores(int score, string leaderboardId)
		{
			if (!signedIn) return false;
			scores[leaderboardId] = scores.TryGetValue(leaderboardId, out int best) ? System.Math.Max(best, score) : score;
			Log.Add("score submitted: " + score + " to " + leaderboardId);
			return true;
		}

		public bool unlockAchivement(string achivementId)
		{
			if (!signedIn) return false;
			if (!achievements.Contains(achivementId))
			{
				achievements.Add(achivementId);
				Log.Add("achievement unlocked: " + achivementId);
			}
			return true;
		}

		public void showLeaderboard(string leaderboardId) =>
			Log.Add("leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out int s) ? s.ToString() : "no score"));

		public void showLeaderboards() =>
			Log.Add("leaderboards: " + (scores.Count == 0 ? "no score" : string.Join(", ", scores.Select(s => s.Key + " " + s.Value))));

		public void showAchievements() =>
			Log.Add("achievements: " + (achievements.Count == 0 ? "none unlocked" : string.Join(", ", achievements)));
	}
}
