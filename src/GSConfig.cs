/*
 * Each call unlocks, through the plugin, every achievement whose level the saved Unlock_Levels
 * count has reached, including ones reached on earlier calls.
 */
using UnityEngine;
using Prime31;

public class GSConfig
{
	public const string LeaderBoardID = "leaderboard_total_score";
	// Each achievement and the level that unlocks it.
	static string[] achievementIDs = { "achievement_level_1", "achievement_level_5", "achievement_level_10", "achievement_level_15", "achievement_level_20" };
	/// <summary>
	/// Matched by index to achievementIDs, so both arrays must keep the same length.
	/// </summary>
	static int[] achievementLevels = { 1, 5, 10, 15, 20 };

	public static void CheckAchievments()
	{
		for(int i = 0; i < achievementIDs.Length; i++)
		{
			if(PlayerPrefs.GetInt("Unlock_Levels") >= achievementLevels[i])
				PlayGameServices.unlockAchievement(achievementIDs[i]);
		}
	}

	public static void ShowAchievements()
	{
		PlayGameServices.showAchievements();
	}
}
