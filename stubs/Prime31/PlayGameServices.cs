// Stand-in for the Play Games service: writes each request on standard output.
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		public static void submitScore(string leaderboardId, long score, string tag)
		{
			Debug.Log("leaderboard " + leaderboardId + ": score " + score);
		}

		public static void unlockAchievement(string achievementId)
		{
			Debug.Log("achievement unlocked: " + achievementId);
		}

		public static void showAchievements()
		{
			Debug.Log("achievements shown");
		}
	}
}
