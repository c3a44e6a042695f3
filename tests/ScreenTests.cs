// Each test runs a screen through the example host's own building and frame loop, then reads what the run left.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScreenTests
{
	string output;

	/// <summary>
	/// xUnit makes a new instance per test, so this resets the saved prefs and static fields that
	/// Program.Run leaves alone; runs inside one test still share them. The assembly attribute
	/// keeps tests serial, since every run swaps Console output and engine statics.
	/// </summary>
	public ScreenTests()
	{
		PlayerPrefs.DeleteAll();
		Menu.menuNumber = 0;
		Loading.levelName = "";
		LevelFailed.newText = null;
		LevelFailed.newText_2 = null;
	}

	/// <summary>
	/// Debug.Log stamps lines with Time.time, which during frame n is n/60, so an event at 1 s
	/// prints as "1.00s".
	/// </summary>
	void Run(params string[] args)
	{
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		Program.Run(args);
		output = writer.ToString();
	}

	/// <summary>
	/// Searches only the current screen: after a Loading rebuild, Program.objects holds the Loading
	/// screen.
	/// </summary>
	static GameObject Find(string name)
	{
		return Program.objects.Find(o => o.name == name);
	}

	static string Text(string name)
	{
		return Find(name).GetComponent<GUIText>().text;
	}

	static GUITexture Texture(string name)
	{
		return Find(name).GetComponent<GUITexture>();
	}

	[Fact]
	public void LevelCompleteFirstClearUnlocksPaysAndCountsUp()
	{
		// First clear, level 4 above the 3 unlocked: unlock moves to 4, coins gain 10000, and the
		// score goes from 500 to 3000, the 1500 bonus plus the 1000 level score.
		Run("LevelComplete", "CurrentLevel=4", "Unlock_Levels=3", "Time=25", "Total_Coins=1000", "Total_Score=500");
		Assert.Equal(4, PlayerPrefs.GetInt("Unlock_Levels"));
		Assert.Equal(11000, PlayerPrefs.GetInt("Total_Coins"));
		Assert.Equal(3000, PlayerPrefs.GetInt("Total_Score"));
		Assert.Equal(new[] { "1500", "1000", "3000", "11000" }, new[] { "scoreBonus", "levelScore", "totalScore", "totalCoins" }.Select(Text));
	}

	[Fact]
	public void LevelCompleteReplayPays5000AndKeepsUnlock()
	{
		// seconds=0.02 runs two frames (0.02 × 60 = 1.2, so frames 0 and 1); a replay pays 5000
		// from no coins.
		Run("LevelComplete", "CurrentLevel=2", "Unlock_Levels=5", "Time=25", "seconds=0.02");
		Assert.Equal(5, PlayerPrefs.GetInt("Unlock_Levels"));
		Assert.Equal(5000, PlayerPrefs.GetInt("Total_Coins"));
	}

	[Theory]
	[InlineData("51", 1500)]
	[InlineData("50", 2000)]
	[InlineData("30", 2500)]
	public void LevelCompleteBonusFollowsTime(string time, int totalScore)
	{
		// From no prior score, the total rises 500 between Time 51 and 50, and another 500 by Time
		// 30.
		Run("LevelComplete", "Time=" + time, "seconds=0.02");
		Assert.Equal(totalScore, PlayerPrefs.GetInt("Total_Score"));
	}

	[Theory]
	[InlineData("25", 3)]
	[InlineData("7", 2)]
	[InlineData("3", 1)]
	public void LevelCompleteStarsFadeInAndBoardSlidesIn(string time, int stars)
	{
		// The default 3 s is 180 frames, long enough for the tweens to end; positions compare to 3
		// decimals.
		Run("LevelComplete", "Time=" + time);
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(i <= stars, Find("star_" + i).activeSelf);
			if (i <= stars)
				Assert.Equal((1f, 0f), (Texture("star_" + i).color.a, Find("star_" + i).transform.localScale.x));
		}
		Assert.Equal(0.12f, Find("board").transform.position.x, 3);
		Assert.Equal(0.53f, Find("totalCoins").transform.position.x, 3);
		Assert.Equal(0.175f, Find("retry").transform.position.y, 3);
		Assert.Equal(0.05f, Find("facebook").transform.position.y, 3);
	}

	[Fact]
	public void RatePromptYesOpensStoreAndShowsStarsLater()
	{
		// The yes tap lands on frame 60, hence 1.00s. PlayerPrefs are not cleared between the two
		// runs, so the second starts with Rate=1 and runs 4 s before star_1 is read.
		Run("LevelComplete", "CurrentLevel=3", "Time=25", "tap=yes@1", "seconds=2");
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
		Assert.Contains("1.00s OpenURL market://details?id=com.example.game", output);
		Assert.False(Find("ratePop").activeSelf);
		Assert.Equal(0f, Texture("star_1").color.a);
		Run("LevelComplete", "CurrentLevel=3", "Time=25", "tap=yes@1", "seconds=4");
		Assert.Equal(1f, Texture("star_1").color.a);
	}

	[Fact]
	public void RatePromptNoShowsStarsWithoutStore()
	{
		// No saves Rate=1 without opening a page; by 3 s the third star is active and opaque.
		Run("LevelComplete", "CurrentLevel=3", "Time=25", "tap=no@1");
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
		Assert.DoesNotContain("OpenURL", output);
		Assert.True(Find("star_3").activeSelf);
		Assert.Equal(1f, Texture("star_3").color.a);
	}

	[Theory]
	[InlineData("3", "0", true)]
	[InlineData("3", "1", false)]
	[InlineData("4", "0", false)]
	public void RatePromptOnlyOnLevel3UntilRated(string level, string rate, bool prompt)
	{
		// At 30 frames, only level 3 with Rate 0 shows the prompt; the stars then stay inactive.
		Run("LevelComplete", "CurrentLevel=" + level, "Rate=" + rate, "seconds=0.5");
		Assert.Equal(prompt, Find("ratePop").activeSelf);
		Assert.Equal(prompt, Find("yes").activeSelf);
		Assert.Equal(!prompt, Find("star_1").activeSelf);
	}

	[Theory]
	[InlineData("LevelComplete", "tap=retry@2", "Level2", 0, true)]
	[InlineData("LevelComplete", "tap=next@2", "MenuManager", 2, false)]
	[InlineData("LevelComplete", "key=Escape@2", "MenuManager", 2, false)]
	[InlineData("LevelComplete", "tap=home@2", "MenuManager", 1, true)]
	[InlineData("LevelFailed", "tap=retry@1", "Level2", 0, true)]
	[InlineData("LevelFailed", "tap=home@1", "MenuManager", 1, true)]
	[InlineData("LevelFailed", "key=Escape@1", "MenuManager", 2, false)]
	public void ButtonsLoadTheirLevels(string screen, string input, string level, int menu, bool viaLoading)
	{
		// Loading.levelName is a static field set through SetField. For retry and home, the host
		// rebuilds the Loading screen, which then loads the expected level and ends the run, so
		// objects[0] is Loading. Next and Escape load MenuManager directly.
		Run(screen, "Loading.levelName=Level2", input);
		Assert.Contains("level " + level + " loaded", output);
		Assert.Equal(menu, Menu.menuNumber);
		Assert.Equal(viaLoading ? "Loading" : screen, Program.objects[0].name);
	}

	[Fact]
	public void LevelCompleteSubmitsScoreAndUnlocksClearedAchievements()
	{
		// The 4 unlocked become 5, passing thresholds 1 and 5 but not 10; the submitted total is
		// 1000 + 2500, the same gain as the first test.
		Run("LevelComplete", "CurrentLevel=5", "Unlock_Levels=4", "Time=25", "Total_Score=1000", "seconds=0.02");
		Assert.Contains("leaderboard " + GSConfig.LeaderBoardID + ": score 3500", output);
		Assert.Contains("achievement unlocked: achievement_level_5", output);
		Assert.DoesNotContain("achievement_level_10", output);
	}

	[Fact]
	public void FacebookButtonOpensSharePage()
	{
		// A tap at 2 s lands on frame 120, hence 2.00s.
		Run("LevelComplete", "tap=facebook@2");
		Assert.Contains("2.00s OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.game", output);
	}

	[Theory]
	[InlineData("LevelComplete", "0.45s ad plugin: page LevelComplete, action 2")]
	[InlineData("LevelFailed", "0.20s ad plugin: page LevelFail, action 2")]
	public void AdsAskedAfterDelay(string screen, string line)
	{
		// The ad request comes on frame 27 (0.45 s) for a cleared level and on frame 12 (0.20 s)
		// for a failed one.
		Run(screen, "Time=25", "seconds=1");
		Assert.Contains(line, output);
	}

	[Fact]
	public void LevelFailedCrashTipOnlyAtHealth3AndEveryTipShows()
	{
		// Each run draws again from the shared random source, so across 100 runs all six tips are
		// expected.
		var tips = Enumerable.Range(0, 100).Select(i => { Run("LevelFailed", "Health=3", "Time=5", "seconds=0.02"); return Text("text"); }).ToList();
		Assert.Equal(6, tips.Distinct().Count());
		Assert.Contains(Text("text_2"), new[] { "Crashed", "Damaged", "Repair" });
		// newText is static and survives between runs, so it is cleared before the Health=2 run.
		LevelFailed.newText = null;
		Run("LevelFailed", "Health=2", "Time=5", "seconds=0.02");
		Assert.Null(Text("text"));
	}

	[Fact]
	public void LevelFailedTimeOverReplacesCrashAndEveryTipShows()
	{
		// With Time=1 instead of 5, the heading becomes Time Over and the tip comes from three.
		var tips = Enumerable.Range(0, 60).Select(i => { Run("LevelFailed", "Health=3", "Time=1", "seconds=0.02"); return Text("text"); }).ToList();
		Assert.Equal(3, tips.Distinct().Count());
		Assert.Equal("Time Over", Text("text_2"));
	}

	[Theory]
	[InlineData("You missed a pick up!", 0.375f)]
	[InlineData("Children are waiting, never miss your pick-up", 0.235f)]
	public void LevelFailedPickUpMissedHeading(string text, float x)
	{
		// SetField converts the string as is, spaces included; the x positions are compared
		// exactly.
		Run("LevelFailed", "Time=5", "LevelFailed.newText=" + text, "seconds=0.02");
		Assert.Equal((text, "Pick up Missed"), (Text("text"), Text("text_2")));
		Assert.Equal(x, Find("text").transform.position.x);
	}

	[Fact]
	public void LevelFailedMoreGamesOpensPublisherSearch()
	{
		Run("LevelFailed", "tap=moreGames@1");
		Assert.Contains("1.00s OpenURL market://search?q=pub:Example Publisher", output);
	}

	[Fact]
	public void LoadingFillsBarToHundredThenLoadsLevel()
	{
		// seconds=0.1 is six frames, and the stub's progress rises 0.1 a frame, so the test
		// expects 60% of the 609-pixel bar at 1920x1200. The full 3 s run reaches 100% and stops
		// on Level4.
		Run("Loading", "Loading.levelName=Level4", "screen=1920x1200", "seconds=0.1");
		Assert.Equal("60%", Text("percentage"));
		Assert.Equal(0.6f * 609, Texture("bar_2").pixelInset.width, 2);
		Run("Loading", "Loading.levelName=Level4", "screen=1920x1200");
		Assert.Equal((609f, 30f), (Texture("bar_1").pixelInset.width, Texture("bar_1").pixelInset.height));
		Assert.Equal("100%", Text("percentage"));
		Assert.Equal(609f, Texture("bar_2").pixelInset.width, 2);
		Assert.Contains("level Level4 loaded", output);
	}

	[Fact]
	public void VideoCoinsFinishedPays100OnceThenGettingReady()
	{
		// Build gives the VideoCoins root a 100x50 texture at the origin, so each tap hits (50,
		// 25). The first tap shows the video, which clears the armed result and pays 100; at 1 s
		// no video is ready.
		Run("VideoCoins", "ad=Finished", "tap=VideoCoins@0.5", "tap=VideoCoins@1");
		Assert.Equal(100, PlayerPrefs.GetInt("Total_Coins"));
		Assert.Contains("0.50s toast: +100 coins added succesfully", output);
		Assert.Contains("1.00s toast: Video is getting ready, please wait", output);
	}

	[Theory]
	[InlineData("ad=Skipped")]
	[InlineData("ad=Failed")]
	public void VideoCoinsUnfinishedPaysNothing(string ad)
	{
		Run("VideoCoins", ad, "tap=VideoCoins@0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("Total_Coins"));
		Assert.DoesNotContain("toast", output);
	}

	[Theory]
	[InlineData("5", "false", "active")]
	[InlineData("1.2", "false", "destroyed")]
	[InlineData("1.2", "true", "inactive")]
	public void EffectCleansUpOnceParticlesEnd(string duration, string onlyDeactivate, string state)
	{
		// Both are instance fields, written on the root's components. The stub particle system
		// lives duration seconds from its enabling at time 0: 5 outlasts the 3 s run, while 1.2
		// ends within it. OnlyDeactivate then decides between deactivation and destruction.
		Run("CFX_AutoDestructShuriken", "ParticleSystem.duration=" + duration, "CFX_AutoDestructShuriken.OnlyDeactivate=" + onlyDeactivate);
		GameObject effect = Program.objects[0];
		Assert.Equal(state, !effect ? "destroyed" : effect.activeSelf ? "active" : "inactive");
	}

	[Theory]
	[InlineData("LevelComplete", "scoreBonus", 54)]
	[InlineData("LevelFailed", "text", 64)]
	public void LayoutScalesToScreen(string screen, string text, int fontSize)
	{
		// At 1920x1200 the board inset is 150x75 and the fonts differ per screen, 54 and 64.
		Run(screen, "screen=1920x1200", "seconds=0.02");
		Assert.Equal((150f, 75f), (Texture("board").pixelInset.width, Texture("board").pixelInset.height));
		Assert.Equal(fontSize, Find(text).GetComponent<GUIText>().fontSize);
	}
}
