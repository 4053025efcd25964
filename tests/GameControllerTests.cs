/*
 * Each test opens a stage and level with Scenes.Start, then drives the level with Scenes.Act,
 * Engine.Run and the base class's helpers. It checks the results in the controller's fields, the
 * stored PlayerPrefs and the logged lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameControllerTests : SceneTest
{
    static int Zombies => Count("Zombie(Clone)");

    [Theory]
    [InlineData(1, "Enemies:0/6")]
    [InlineData(3, "Enemies:0/12")]
    public void LevelStartSetsTargetPlacesPlayerAndSpawnsFirstWave(int level, string counter)
    {
        Scenes.Start(1, level);
        Assert.Equal(counter, Game.ref_gameText.text);
        Assert.Equal("Points:0", Game.ref_textPts.text);
        Assert.Contains("music: gameplay", log.ToString());
        // Scenes.Level places PlayerPosition0 up to PlayerPositionN at (i, i, i) for level N, so x
        // and z match the last of those points and y is one above it.
        Assert.Equal(new Vector3(level, level + 1, level), Game.ref_playerController.transform.position);
        Assert.True(Game.ref_Joystic.activeSelf && Game.ref_objs.All(obj => obj.activeSelf));
        // At 0.02 s a frame, 0.1 s is five frames and 0.5 s is 25 more; by then the six clones
        // stand on the six spawn points, whose x runs from 0 to 5 as Scenes.At sets it.
        Engine.Run(0.1f);
        Assert.Equal(1, Zombies);
        Engine.Run(0.5f);
        Assert.Equal(new float[] { 0, 1, 2, 3, 4, 5 }, Engine.objects.Where(g => g.name == "Zombie(Clone)").Select(g => g.transform.position.x).Order());
    }

    [Fact]
    public void KillsSpawnWavesUpToTargetScoreAndCompleteTheLevel()
    {
        // Level 3's target is 12: the kills 4 + 1 + 1 + 4 + 2 reach it only at the last call, and
        // the single scored kill is the 20 stored under Score.
        Scenes.Start(1, 3);
        Engine.Run(1f);
        Kill(4);
        Assert.Equal("Enemies:4/12", Game.ref_gameText.text);
        Assert.Equal(6, Zombies);
        Kill(1);
        Engine.Run(1f);
        Assert.Equal(12, Zombies);
        Kill(1, scored: true);
        Assert.Equal("Points:20", Game.ref_textPts.text);
        Assert.Equal(1, Count("+20(Clone)"));
        Kill(4);
        Engine.Run(1f);
        Assert.Equal(12, Zombies);
        Kill(2);
        Assert.Equal("GameOver", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("missionComplete"));
        Assert.Equal(20, PlayerPrefs.GetInt("Score"));
    }

    [Theory]
    [InlineData(3, 0.96f, 23)]
    [InlineData(9, 0.93f, 13)]
    public void HitsDrainHealthUntilDeathFailsTheLevel(int level, float afterOneHit, int hitsToDie)
    {
        Scenes.Start(1, level);
        // The bar loses 0.04 a hit on level 3 and 0.07 on level 9, so a hit costs more on the
        // higher level.
        Scenes.Act("updatePlayerHealthBar");
        Assert.True(Game.ref_damgeEffects.activeSelf);
        Assert.Equal(afterOneHit, Game.ref_HealthSlider.fillAmount, 0.0001f);
        Scenes.Act("refil_Health");
        Assert.Equal(1f, Game.ref_HealthSlider.fillAmount);
        Assert.Equal(hitsToDie, Die());
        float fill = Game.ref_HealthSlider.fillAmount;
        Game.updatePlayerHealthBar();
        Assert.Equal(fill, Game.ref_HealthSlider.fillAmount);
        Assert.Contains("Player plays Dead_2", log.ToString());
        // One more frame carries out the GameOver load, since Application.LoadLevel only sets
        // Engine.pending.
        Engine.Run(Engine.frame);
        Assert.Equal("GameOver", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("missionComplete"));
    }

    [Theory]
    [InlineData("resumeMethod")]
    [InlineData("resumeMethodSHAN")]
    public void PauseFreezesGameTimeUntilResumed(string resume)
    {
        Scenes.Start(1, 1);
        Engine.Run(0.1f);
        // Engine adds frame times Time.timeScale to its clock, so WaitForSeconds delays stand
        // still while that scale is zero.
        Scenes.Act("pauseMethod");
        Assert.Equal(1, Zombies);
        Scenes.Act(resume);
        Assert.Equal(6, Zombies);
    }

    [Fact]
    public void RestartAsksAdPlaysButtonAndReopensTheLevelRunning()
    {
        Scenes.Start(1, 1);
        GameController first = Game;
        Scenes.Act("pauseMethod");
        Scenes.Act("restartMethod");
        Assert.Contains("Unity Ads: Show", log.ToString());
        Assert.Contains("sound: button", log.ToString());
        // Load destroys the old controller, and Object's == counts a destroyed object as null.
        Assert.True(first == null && Game != null);
        Assert.Equal(6, Zombies);
    }

    [Fact]
    public void MainMenuAsksInterstitialPlaysButtonDropsSoundControllerAndOpensMenu()
    {
        Scenes.Start(1, 1);
        GameObject sound = GameObject.Find("SoundController");
        Scenes.Act("mainMenuMethod");
        Assert.Contains("Admob: ShowInterstitial", log.ToString());
        Assert.Contains("sound: button", log.ToString());
        // Load skips objects kept by DontDestroyOnLoad, and only Object.Destroy marks an object
        // destroyed, so null here means the kept SoundController was destroyed directly.
        Assert.True(sound == null);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void JoystickHidesAndShows()
    {
        Scenes.Start(1, 1);
        Scenes.Act("disableJoystick");
        Assert.False(Game.ref_Joystic.activeSelf);
        Scenes.Act("enableJoysStick");
        Assert.True(Game.ref_Joystic.activeSelf);
    }

    [Fact]
    public void MedkitBonusIsSetAnewOnEveryLoad()
    {
        PlayerPrefs.SetInt("Madikit", 2);
        Scenes.Start(1, 1);
        // Two medkits give 30, and it is still 30, not 60, after the reload, so each load sets the
        // value rather than adding to it.
        Assert.Equal(30, GameController.heathMultiplier);
        Scenes.Act("restartMethod");
        Assert.Equal(30, GameController.heathMultiplier);
    }

    [Fact]
    public void LeavingTheLevelStoresHighScore()
    {
        Scenes.Start(1, 1);
        Assert.False(PlayerPrefs.HasKey("HighScore"));
        Scenes.Act("restartMethod");
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.True(PlayerPrefs.HasKey("HighScore"));
    }
}
