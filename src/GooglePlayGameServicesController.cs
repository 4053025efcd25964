/*
 * Connects the game to Google Play Games: Start makes it the Social platform and signs in, and
 * after a successful sign-in it unlocks each score achievement whose threshold the saved HighScore
 * has reached. Public methods open the leaderboard and achievements screens or try signing in
 * again.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayGameServicesController : MonoBehaviour {
    void Start()
    {
        PlayGamesPlatform.Activate();
        // The achievements are reported from sign-in's answer, once it succeeds.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success) unlockAchievements();
        });
    }

    void Update(){

    }

    public void showLeaderboard() {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    public void showAcheivements() {
        Social.ShowAchievementsUI();
    }

    public void signInGooglePlayServices() {
        Social.localUser.Authenticate((bool success) =>
        {

        });
    }

    /// <summary>
    /// Sends the saved HighScore, not the last game's score.
    /// </summary>
    void postScore() {
        Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "YOUR_LEADERBOARD_ID", (bool success) =>
        {
        });
    }


    /// <summary>
    /// Each threshold is checked separately, so a high score of 900 reports the 400, 600 and 800
    /// achievements, and every call reports them again.
    /// </summary>
    void unlockAchievements() {

// Score_400
if (PlayerPrefs.GetInt("HighScore") >= 400)
{
    // A progress of 100 marks the achievement as fully unlocked.
    Social.ReportProgress("YOUR_ACHIEVEMENT_SCORE_400_ID", 100, (bool success) =>
    {
    });

}

// Score_600
if (PlayerPrefs.GetInt("HighScore") >= 600)
{
    Social.ReportProgress("YOUR_ACHIEVEMENT_SCORE_600_ID", 100, (bool success) =>
    {
    });

}

// Score_800
if (PlayerPrefs.GetInt("HighScore") >= 800)
{
    Social.ReportProgress("YOUR_ACHIEVEMENT_SCORE_800_ID", 100, (bool success) =>
    {
    });

}

// Score_1000
if (PlayerPrefs.GetInt("HighScore") >= 1000)
{
    Social.ReportProgress("YOUR_ACHIEVEMENT_SCORE_1000_ID", 100, (bool success) =>
    {
    });

}

// Score_1200
if (PlayerPrefs.GetInt("HighScore") >= 1200)
{
    Social.ReportProgress("YOUR_ACHIEVEMENT_SCORE_1200_ID", 100, (bool success) =>
    {
    });

}
    }


}
