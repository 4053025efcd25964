/*
 * Shows the end-of-level screen and updates saved progress from the keys the level left in
 * PlayerPrefs. Start does all the work once: it picks an ad by outcome, shows the complete or
 * failed label, advances the unlocked level of each stage whose flag is set, moves currentLevel on
 * after a win, records a new high score and reports it to the leaderboard, grants score and level
 * badges, and adds the game's score to the lifetime Points total. The order matters, because the
 * unlock checks read currentLevel before it is incremented and the leaderboard report reads
 * HighScore after it is updated. The button handlers play a click and load another scene.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using GooglePlayGames;

public class GameOverController : MonoBehaviour {
    public GameObject missionCompleteLabel;
    public GameObject missionFailedLabel;
    public GameObject nextButton;
    public GameObject highScoreLabe;
    public GameObject acheivmentScore, acheivmentLevel;
    public UILabel scoreValue;
    public UILabel acheivmentScoreLabel;
    public UILabel acheivmentLevelLabel;

    void Awake()
    {
        if (GameObject.Find("SoundController") != null)
        {
            GameObject.Find("SoundController").AddComponent<AudioListener>();
        }
        // Requests the AdMob interstitial that Start and the menu and next buttons show.
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();

        // Platform is supported
        if (Advertisement.isSupported)
        {
        }
        else
        {
            // Platform not supported
            Debug.Log("Platform not supported");
        }
    }

    // Use this for initialization
    void Start () {

        // A failed mission shows a Unity Ads video and a completed one shows the AdMob
        // interstitial; a nonzero removeAds skips both.
        if (PlayerPrefs.GetInt("missionComplete") == 0)
        {
            if (PlayerPrefs.GetInt("removeAds") == 0)
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = result =>
                {
                    Debug.Log(result.ToString());
                };

                Advertisement.Show(null, options);
                
                Debug.Log("heyzap ads");
            }
        }
        else if(PlayerPrefs.GetInt("removeAds") == 0)
        {
            GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
            Debug.Log("level complete ads");
        }
       

        if (PlayerPrefs.GetInt("missionComplete") == 1)
        {
            missionCompleteLabel.SetActive(true);

            
        }
        else {
            missionFailedLabel.SetActive(true);
        }

        // Each stage flag is checked on its own, so every stage whose flag is 1 gets the same
        // update.
        if (PlayerPrefs.GetInt("isFromStage01") == 1)
        {     
            // Unlocks one more level only for a win on the newest unlocked level, e.g. unlocked 3
            // with currentLevel 3 becomes 4, while winning level 2 again leaves it at 3.
            PlayerPrefs.SetInt("unloackedLevelsStage01", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage01") ? (PlayerPrefs.GetInt("unloackedLevelsStage01")+1) : PlayerPrefs.GetInt("unloackedLevelsStage01"));

        }

        if (PlayerPrefs.GetInt("isFromStage02") == 1)
        {            
            PlayerPrefs.SetInt("unloackedLevelsStage02", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage02") ? (PlayerPrefs.GetInt("unloackedLevelsStage02")+1) : PlayerPrefs.GetInt("unloackedLevelsStage02"));
        }

        if (PlayerPrefs.GetInt("isFromStage03") == 1)
        {            
            PlayerPrefs.SetInt("unloackedLevelsStage03", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage03") ? (PlayerPrefs.GetInt("unloackedLevelsStage03")+1) : PlayerPrefs.GetInt("unloackedLevelsStage03"));
        }


        if (PlayerPrefs.GetInt("isFromStage04") == 1)
        {            
            PlayerPrefs.SetInt("unloackedLevelsStage04", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage04") ? (PlayerPrefs.GetInt("unloackedLevelsStage04")+1) : PlayerPrefs.GetInt("unloackedLevelsStage04"));
        }

        if (PlayerPrefs.GetInt("isFromStage05") == 1)
        {
            PlayerPrefs.SetInt("unloackedLevelsStage05", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage05") ? (PlayerPrefs.GetInt("unloackedLevelsStage05") + 1) : PlayerPrefs.GetInt("unloackedLevelsStage05"));
        }

        if (PlayerPrefs.GetInt("isFromStage06") == 1)
        {            
            PlayerPrefs.SetInt("unloackedLevelsStage06", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage06") ? (PlayerPrefs.GetInt("unloackedLevelsStage06")+1) : PlayerPrefs.GetInt("unloackedLevelsStage06"));
        }

        if (PlayerPrefs.GetInt("isFromStage07") == 1)
        {            
            PlayerPrefs.SetInt("unloackedLevelsStage07", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage07") ? (PlayerPrefs.GetInt("unloackedLevelsStage07") + 1) : PlayerPrefs.GetInt("unloackedLevelsStage07"));
        }
        // Next is offered only after a win on a level below 5, judged before currentLevel is
        // advanced on the next line.
        nextButton.SetActive(PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") < 5);
        // This runs after the unlock checks above, which must compare against the level just
        // played.
        PlayerPrefs.SetInt("currentLevel",(PlayerPrefs.GetInt("missionComplete") == 1 ? (PlayerPrefs.GetInt("currentLevel") + 1) : PlayerPrefs.GetInt("currentLevel")));

        // GameController.Start raises this flag, and clearing it here limits the switch to the
        // menu music to once per game.
        if(GameController.isFromGamePlay)
		{
			GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforMenus();
			GameController.isFromGamePlay = false;
		}

        // GameController sets Score to 0 at the start of every level, so this compares a single
        // game's score with the best so far.
        if (PlayerPrefs.GetInt("Score") > PlayerPrefs.GetInt("HighScore"))
        {
            highScoreLabe.SetActive(true);
            PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("Score"));
        }

        scoreValue.text = PlayerPrefs.GetInt("Score").ToString();

        // Sends the stored best, which already holds this game's score if it set a record.
        Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "YOUR_SCORE_LEADERBOARD_ID", (bool success) =>
        {
        });

        // Writes the counter back as its own value, or 0 when absent, so the key exists before the
        // checks read it.
        PlayerPrefs.SetInt("AcheivedScoreCounter", PlayerPrefs.HasKey("AcheivedScoreCounter") ? PlayerPrefs.GetInt("AcheivedScoreCounter") : 0);
        scoreAcheivements();
        PlayerPrefs.SetInt("AcheivedLevelCounter",PlayerPrefs.HasKey("AcheivedLevelCounter") ? PlayerPrefs.GetInt("AcheivedLevelCounter"): 0);
        levelAcheivements();

        // Points sums the scores of all games played.
        if (PlayerPrefs.HasKey("Points"))
        {
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + PlayerPrefs.GetInt("Score"));
        }
        else {
            PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Score"));
        }
    }

    void Update(){
       
    }

    public void restartMethod()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            Debug.Log(result.ToString());

        };

        // Shows a Unity Ads video at the default placement before the Loading scene loads.
        Advertisement.Show(null, options);
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        UnityEngine.Application.LoadLevel("Loading");
    }

    public void mainMenuMethod()
    {
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // The sound controller object is destroyed only on the way to Menu.
        Destroy(GameObject.Find("SoundController"));
        UnityEngine.Application.LoadLevel("Menu");
    }

    public void nexttMethod()
    {
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // After a win, Start has already advanced currentLevel, so the next level number is saved
        // before Loading starts.
        UnityEngine.Application.LoadLevel("Loading");
    }

    /// <summary>
    /// The badges are checked from lowest to highest and each raises AcheivedScoreCounter, so one
    /// call can pass several thresholds and the label ends on the highest; e.g. a score of 2600
    /// with counter 0 passes 1500, 2000 and 2500, shows 2500 and saves 3, and a later score of 2600
    /// shows no badge.
    /// </summary>
    void scoreAcheivements()
    {
        if (PlayerPrefs.GetInt("Score") >= 1500 && PlayerPrefs.GetInt("AcheivedScoreCounter") < 1)
        {
            acheivmentScore.SetActive(true);
            acheivmentScoreLabel.text = "1500";
            PlayerPrefs.SetInt("AcheivedScoreCounter", 1);
        }
        if (PlayerPrefs.GetInt("Score") >= 2000 && PlayerPrefs.GetInt("AcheivedScoreCounter") < 2)
        {
            acheivmentScore.SetActive(true);
            acheivmentScoreLabel.text = "2000";
            PlayerPrefs.SetInt("AcheivedScoreCounter", 2);
        }
        if (PlayerPrefs.GetInt("Score") >= 2500 && PlayerPrefs.GetInt("AcheivedScoreCounter") < 3)
        {
            acheivmentScore.SetActive(true);
            acheivmentScoreLabel.text = "2500";
            PlayerPrefs.SetInt("AcheivedScoreCounter", 3);
        }
        if (PlayerPrefs.GetInt("Score") >= 3000 && PlayerPrefs.GetInt("AcheivedScoreCounter") < 4)
        {
            acheivmentScore.SetActive(true);
            acheivmentScoreLabel.text = "3000";
            PlayerPrefs.SetInt("AcheivedScoreCounter", 4);
        }
        if (PlayerPrefs.GetInt("Score") >= 3500 && PlayerPrefs.GetInt("AcheivedScoreCounter") < 5)
        {
            acheivmentScore.SetActive(true);
            acheivmentScoreLabel.text = "3500";
            PlayerPrefs.SetInt("AcheivedScoreCounter", 5);
        }       
    }

    /// <summary>
    /// Works like scoreAcheivements with level thresholds 5, 10, 15 and 20, counting only the
    /// unlocked levels of stages 1 to 3; any one of those stages reaching a threshold is enough.
    /// </summary>
    void levelAcheivements()
    {
        if ((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 5 || PlayerPrefs.GetInt("unloackedLevelsStage02") >= 5 || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 5) && PlayerPrefs.GetInt("AcheivedLevelCounter") < 1)
        {
            acheivmentLevel.SetActive(true);
            acheivmentLevelLabel.text = "5";
            PlayerPrefs.SetInt("AcheivedLevelCounter", 1);
        }
        if ((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 10 || PlayerPrefs.GetInt("unloackedLevelsStage02") >= 10 || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 10) && PlayerPrefs.GetInt("AcheivedLevelCounter") < 2)
        {
            acheivmentLevel.SetActive(true);
            acheivmentLevelLabel.text = "10";
            PlayerPrefs.SetInt("AcheivedLevelCounter", 2);
        }
        if ((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 15 || PlayerPrefs.GetInt("unloackedLevelsStage02") >= 15 || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 15) && PlayerPrefs.GetInt("AcheivedLevelCounter") < 3)
        {
            acheivmentLevel.SetActive(true);
            acheivmentLevelLabel.text = "15";
            PlayerPrefs.SetInt("AcheivedLevelCounter", 3);
        }
        if ((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 20 || PlayerPrefs.GetInt("unloackedLevelsStage02") >= 20 || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 20) && PlayerPrefs.GetInt("AcheivedLevelCounter") < 4)
        {
            acheivmentLevel.SetActive(true);
            acheivmentLevelLabel.text = "20";
            PlayerPrefs.SetInt("AcheivedLevelCounter", 4);
        }
    }
}
