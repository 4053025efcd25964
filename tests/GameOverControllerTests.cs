/*
 * These tests play levels to their end and check the results screen that Scenes.Results builds:
 * the labels shown, the ads and sounds asked for, the prefs written, and the Play Games calls
 * recorded. The second class checks the sign-in and the score achievements.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GameOverControllerTests : SceneTest
{
    static string Calls => string.Join("\n", PlayGamesPlatform.Instance.calls);

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    public void WinUnlocksTheStagesNextLevelAndNextPlaysIt(int stage)
    {
        // With 3 unlocked and level 3 played, the 12 kills win it, raising this count and
        // currentLevel to 4; Next then opens level 4, whose target is 14.
        string unlocked = "unloackedLevelsStage0" + stage;
        PlayerPrefs.SetInt(unlocked, 3);
        Scenes.Start(stage, 3);
        Kill(11);
        Kill(1, scored: true);
        Assert.True(Shows("MissionComplete") && !Shows("MissionFailed") && Shows("Next") && Shows("NewHighScore"));
        Assert.Contains("Admob: ShowInterstitial", log.ToString());
        Assert.DoesNotContain("Unity Ads", log.ToString());
        Assert.Contains("music: menus", log.ToString());
        Assert.Equal("20", GameObject.Find("Score").GetComponent<UILabel>().text);
        Assert.Equal(4, PlayerPrefs.GetInt(unlocked));
        Assert.Equal(4, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(20, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(20, PlayerPrefs.GetInt("Points"));
        // The run's 20 is sent because it is also the new high score; after the failure below, the
        // stored 500 is sent instead.
        Assert.Contains("ReportScore YOUR_SCORE_LEADERBOARD_ID 20", Calls);
        Scenes.Act("nexttMethod");
        Assert.Contains("sound: button", log.ToString());
        Assert.Equal("Enemies:0/14", Game.ref_gameText.text);
    }

    [Fact]
    public void FailureKeepsLevelAndHighScoreAndRestartReplaysIt()
    {
        PlayerPrefs.SetInt("unloackedLevelsStage01", 3);
        PlayerPrefs.SetInt("HighScore", 500);
        Scenes.Start(1, 3);
        Kill(1, scored: true);
        Die();
        Engine.Run(Engine.frame);
        // The failed level leaves both the unlock count and currentLevel at 3, so restart replays
        // level 3 with its target of 12.
        Assert.True(Shows("MissionFailed") && !Shows("MissionComplete") && !Shows("Next") && !Shows("NewHighScore"));
        Assert.Contains("Unity Ads: Show", log.ToString());
        Assert.Equal(3, PlayerPrefs.GetInt("unloackedLevelsStage01"));
        Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
        Assert.Contains("ReportScore YOUR_SCORE_LEADERBOARD_ID 500", Calls);
        Scenes.Act("restartMethod");
        Assert.Equal("Enemies:0/12", Game.ref_gameText.text);
    }

    [Fact]
    public void ReplayedWinUnlocksNothingAndRemovedAdsStayAway()
    {
        // The win moves currentLevel from 5 to 6 but leaves the unlock count at 9 and Next hidden.
        PlayerPrefs.SetInt("unloackedLevelsStage01", 9);
        PlayerPrefs.SetInt("removeAds", 1);
        Scenes.Start(1, 5);
        Kill(16);
        Assert.True(Shows("MissionComplete") && !Shows("Next"));
        Assert.DoesNotContain("Admob: ShowInterstitial", log.ToString());
        Assert.Equal(9, PlayerPrefs.GetInt("unloackedLevelsStage01"));
        Assert.Equal(6, PlayerPrefs.GetInt("currentLevel"));
        GameObject sound = GameObject.Find("SoundController");
        Scenes.Act("mainMenuMethod");
        Assert.True(sound == null);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void MilestonesShowOnceOnTheHighestPassedAndPointsAddUp()
    {
        // 100 scored kills at 20 each make 2000 for the score milestone; the replay's 102 make
        // 2040, no milestone shows again, and Points sums both runs to 4040.
        PlayerPrefs.SetInt("unloackedLevelsStage01", 47);
        Scenes.Start(1, 47);
        Kill(100, scored: true);
        Assert.Equal("2000", GameObject.Find("ScoreMilestone").GetComponent<UILabel>().text);
        Assert.Equal("20", GameObject.Find("LevelMilestone").GetComponent<UILabel>().text);
        Scenes.Act("restartMethod");
        Kill(102, scored: true);
        Assert.False(Shows("ScoreMilestone") || Shows("LevelMilestone"));
        Assert.Equal(4040, PlayerPrefs.GetInt("Points"));
    }
}

public class GooglePlayGameServicesControllerTests : SceneTest
{
    [Fact]
    public void ReachedScoreAchievementsAreReportedOnceSignedInAndButtonsReachPlayGames()
    {
        // A high score of 800 reaches the 400, 600 and 800 achievements. The first Authenticate is
        // answered a frame later through Engine.later, so its reports come before the button
        // actions, and the explicit sign-in authenticates again.
        PlayerPrefs.SetInt("HighScore", 800);
        Scenes.Start(1, 1);
        Scenes.Act("showLeaderboard");
        Scenes.Act("showAcheivements");
        Scenes.Act("signInGooglePlayServices");
        Assert.Equal(new[] { "Authenticate", "signed in", "ReportProgress YOUR_ACHIEVEMENT_SCORE_400_ID 100",
            "ReportProgress YOUR_ACHIEVEMENT_SCORE_600_ID 100", "ReportProgress YOUR_ACHIEVEMENT_SCORE_800_ID 100",
            "ShowLeaderboardUI YOUR_LEADERBOARD_ID", "ShowAchievementsUI", "Authenticate", "signed in" }, PlayGamesPlatform.Instance.calls);
    }
}
