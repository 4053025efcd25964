/*
 * Runs one level of play: at start it resets the per-game keys in PlayerPrefs, sets the kill
 * target from the chosen level and the number of spawn points, places the player and starts a
 * coroutine that spawns enemies across the spawn points in turn. Each call to UpdateGameStatus
 * counts a kill, starts a new spawn batch at intervals, awards score if the static addScore flag
 * is raised, and reports completion once the target is reached. updatePlayerHealthBar drains the
 * health bar on each hit and reports failure. GameOverController reads the Score and
 * missionComplete keys written here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour {
    /// <summary>
    /// enemyDeathCounter counts kills for the whole level; waveIndexCounter counts kills since the
    /// last spawn batch and is reset by UpdateGameStatus.
    /// </summary>
    public int enemyDeathCounter,waveIndexCounter;
	/// <summary>
	/// Kill target for the level, set in Start and compared against enemyDeathCounter.
	/// </summary>
	public static int enemiesShouldDie;
	public GameObject pauseButton, pausePanel;
    public UILabel scoreLabel;
	public UnityEngine.UI.Text ref_textPts;
    private GameObject[] enemiesPackToLoad;
    public Animation ref_PlayerAnim;
    public GameObject[] ref_objs;
    /// <summary>
    /// enemiesGenerated totals the spawn slots of finished batches; generatedInThisWave counts the
    /// slots used by the running batch and is added to enemiesGenerated on that batch's last step.
    /// </summary>
    private int enemiesGenerated, generatedInThisWave;

	public static bool isFromGamePlay;
	int getRandomeNumber;
	/// <summary>
	/// Must be true when addScoreMethod runs for a kill to earn points; addScoreMethod and Start
	/// set it back to false.
	/// </summary>
	public static bool addScore;
	int score;
	public GameObject scorePrefab;
	public UnityEngine.UI.Text ref_gameText;

    public GameObject player;
    public GameObject[] playerPosition;
    public GameObject[] enemyPackToInstantiate01;
    public GameObject[] enemyPackToInstantiate02;
    private GameObject[] spawnThisEnemyPack;
    public GameObject[] weapons;
    public GameObject h1, h2, h3;
    public GameObject ref_playerController;
    public Image ref_HealthSlider;
    public float playerHealthBarWidth = 100f;
    public GameObject ref_damgeEffects;
    public GameObject ref_Joystic;

    public AudioClip zombie_Death_Sound;
    public AudioClip Dog_Death_Sound;
    [HideInInspector]
    public Transform hostage_dest;
    [System.Serializable]
    public class EnemyMeta{
        public Transform ref_startingPOS;
    }
    public GameObject[] enemiesList;

    public EnemyMeta[] ref_totalEnemiesMetas;
    [HideInInspector]
    public int enemy_metaIndex;
    /// <summary>
    /// created_Obj counts spawn attempts over the whole level, and spawning stops once it reaches
    /// target_count, which Start sets equal to enemiesShouldDie.
    /// </summary>
    public int created_Obj,target_count;

    public bool is_GameEventComplete;
    private int ValueType;
    public static int heathMultiplier = 20;

    // Use this for initialization
    void Awake()
    {
        if (Game_Controller.Instance.ref_Store_Inventory != null)
        {
            // 20 plus 5 per medkit owned, set anew on each load so that the static value does not
            // build up.
            heathMultiplier = 20 + (Game_Controller.Instance.ref_Store_Inventory.Get_Madikit() * 5);
        }
    }

    public void disableJoystick() {
        ref_Joystic.SetActive(false);
    }

    public void enableJoysStick() {
        ref_Joystic.SetActive(true);
    }

    public EnemyMeta ref_getEnemyMeta() {
        return ref_totalEnemiesMetas[enemy_metaIndex];
    }

    public void Zombie_Dog_Killed() {
    }

    void Start ()
    {
		is_GameEventComplete = false;
        Game_Controller.Instance.ref_gameController = this;
        // GameOverController reads both keys; missionComplete starts at 0, so the result screen
        // shows a failed mission unless it is set to 1 before that screen loads.
        PlayerPrefs.SetInt("missionComplete",0);
        PlayerPrefs.SetInt("Score",0);
        enemyDeathCounter = 0;
        waveIndexCounter = 0;
        enemiesGenerated = 0;
        generatedInThisWave = 0;
        addScore = false;
        // Level 1 needs one kill per spawn point, and higher levels add two per level number, e.g.
        // 5 spawn points at level 3 give 5 + 6 = 11.
        enemiesShouldDie = Game_Controller.Instance.selected_Level == 1 ? ref_totalEnemiesMetas.Length :  ref_totalEnemiesMetas.Length + (2 * Game_Controller.Instance.selected_Level);
        target_count = enemiesShouldDie;

        ref_gameText.text = LanguageManager.Instance.GetTextValue("key_enemisCount") + ":" + "0" + "/" + target_count.ToString();
        ref_textPts.text = LanguageManager.Instance.GetTextValue("key_zombiePt")+ ":" + "0";

		if(GameObject.Find("SoundController") != null)
		{
			GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforGamePlay();
		}
        // GameOverController uses this flag to switch the music back to the menu clip once.
        isFromGamePlay = true;
        hostage_dest = player.transform;
        Invoke("destroyPositionsAfterAllocation", 5);

        set_basic_Stuff();
    }

    public void set_basic_Stuff() {
        foreach (GameObject obj in ref_objs) {
            obj.SetActive(true);
        }
        enableJoysStick();
        // The level number is used directly as an index, so playerPosition needs an entry at that
        // index.
        placePlayerForLevel(Game_Controller.Instance.selected_Level);
        // The first batch tries one spawn per spawn point.
        StartCoroutine(spawnEnemiesMeta(ref_totalEnemiesMetas.Length));

    }

    void destroyPositionsAfterAllocation() {
    }

    void showDialog() {
    }

    public void UpdateGameStatus(){
        enemyDeathCounter++;
        ref_gameText.text = LanguageManager.Instance.GetTextValue("key_enemisCount") + ":" + enemyDeathCounter +"/" + target_count.ToString();

        waveIndexCounter++;
        // With 5 spawn points, a new batch of 5 spawn attempts starts after every 4th kill;
        // created_Obj still caps the level total.
        if (waveIndexCounter == ref_totalEnemiesMetas.Length - 1)
        {
            waveIndexCounter = 0;
            StartCoroutine(spawnEnemiesMeta(ref_totalEnemiesMetas.Length));
        }
        updateEnemiesCount();
        // Completion is reported only while the gameplay canvas is registered.
        if (enemyDeathCounter >= enemiesShouldDie && Game_Controller.Instance.ref_GamePlayCanvas != null)
        {
            Game_Controller.Instance.ref_GamePlayCanvas.GameCompleted();
        }
        addScoreMethod();
    }

    void Update() {
    }

    IEnumerator waitforPlayertoDie() {
        yield return new WaitForSeconds(2f);
        UnityEngine.Application.LoadLevel("Main_MenuS");
    }

	public void updateEnemiesCount()
    {
    }

    /// <summary>
    /// restores the player's health to full
    /// </summary>
    public void refil_Health() {
        if (ref_HealthSlider.fillAmount < 1)
        {
            ref_HealthSlider.fillAmount = 1;
        }
    }

	public void updatePlayerHealthBar()
	{
        // Once the death below sets is_GameEventComplete, later hits do nothing, so GameFailed
        // runs only once.
        if (is_GameEventComplete) return;
		ref_damgeEffects.SetActive(true);
		// Each hit removes (1 + level) percent of the bar, capped at 7 percent: at level 2 a hit
		// removes 0.03, so about 30 hits take a full bar down to the 0.1 death point; level 6 and
		// above remove 0.07.
		float value = 1 + Game_Controller.Instance.selected_Level;
		if (value >= 7)
		{
			value = 7;
		}
		value = value / 100;
		ref_HealthSlider.fillAmount -= value;
	    if (ref_HealthSlider.fillAmount <= 0.1f)
        {
            is_GameEventComplete = true;
			ref_PlayerAnim.Play("Dead_2");
            Game_Controller.Instance.ref_GamePlayCanvas.GameFailed();
        }


    }

   

    /// <summary>
    /// Runs one spawn batch; each step waits 0.1 s of scaled game time, so a pause with timeScale 0
    /// also stops spawning. Steps taken after created_Obj reaches target_count spawn nothing but
    /// still count toward totalenemies.
    /// </summary>
    IEnumerator spawnEnemiesMeta(int totalenemies) {
        int genCounter=0;
        while (genCounter < totalenemies)
        {
            yield return new WaitForSeconds(0.1f);
            if (created_Obj < target_count)
            {
                // Random.Range with int bounds excludes 10, so the values 7 to 9 give ValueType 1
                // about 30% of the time.
                int rand_Enemies = UnityEngine.Random.Range(0, 10);
                if (rand_Enemies >= 7)
                {
                    ValueType = 1;
                }
                else
                {
                    ValueType = 0;
                }

                created_Obj++;

                // The index advances before it is used, so the first enemy of a level appears at
                // spawn point 1, and the index wraps to 0 after the last point.
                enemy_metaIndex++;
                if (enemy_metaIndex >= ref_totalEnemiesMetas.Length)
                {
                    enemy_metaIndex = 0;
                }

                generatedInThisWave++;

                // Limits a batch to the kills not yet covered by earlier batches, e.g. with 11 to
                // kill and 10 already generated, only the first step instantiates.
                if (genCounter + 1 <= enemiesShouldDie - enemiesGenerated)
                {
                    Instantiate(enemiesList[UnityEngine.Random.Range(0, enemiesList.Length)], ref_totalEnemiesMetas[enemy_metaIndex].ref_startingPOS.position, ref_totalEnemiesMetas[enemy_metaIndex].ref_startingPOS.rotation);

                }
                // The batch total is added only if the last step was still under target_count.
                if (genCounter + 1 == totalenemies)
                {

                    enemiesGenerated = enemiesGenerated + generatedInThisWave;
                    generatedInThisWave = 0;
                }
            }

            genCounter++;
        }

    }

    public void pauseMethod()
    {
        // Time.timeScale is global, so this freezes physics, animations and every WaitForSeconds.
        Time.timeScale = 0f;
    }

    public void resumeMethod()
    {
        Time.timeScale = 1f;
    }

    public void resumeMethodSHAN()
    {
        Time.timeScale = 1f;
    }

    public void restartMethod()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            Debug.Log(result.ToString());

        };

        // A null placement shows the default Unity Ads placement; the result is only logged.
        Advertisement.Show(null, options);
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // Time.timeScale carries over into the next scene, so it is set back to 1 in case the game
        // was paused.
        Time.timeScale = 1f;
		UnityEngine.Application.LoadLevel("Loading");
    }

    public void mainMenuMethod()
    {
		GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        Time.timeScale = 1f;
        // The sound controller object is destroyed on the way to Menu, while restartMethod keeps
        // it.
        Destroy(GameObject.Find("SoundController"));
        UnityEngine.Application.LoadLevel("Menu");
    }

	public void addScoreMethod()
	{
		if(addScore)
		{
			Instantiate(scorePrefab);
			// Each award adds 20 and saves the running total at once, so the result screen reads
			// the current score whenever the level ends.
			score += 20;
			PlayerPrefs.SetInt("Score",score);
			ref_textPts.text = LanguageManager.Instance.GetTextValue("key_zombiePt")+ ":" +score.ToString();
			addScore = false;
		}
	}

    private void placePlayerForLevel(int level)
    {
        Vector3 pos = playerPosition[level].transform.position;
        // The player is placed one unit above the marker.
        ref_playerController.transform.position = new Vector3(pos.x, pos.y + 1, pos.z);
    }

   

    void OnDestroy() {
        // Makes sure the HighScore key exists once a level has been left.
        if (!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }
    }


    }
