// Plays the engine's part for the game's scripts: builds the objects each scene would hold, runs the
// frames and passes the player's actions, one a line on standard input, to the open scene's scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The objects whose look the player sees change: texts, the health bar and the results screen's labels.
    static readonly List<GameObject> shown = new List<GameObject>();

    static Scenes()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Loading"] = () => Application.LoadLevel("GamePlay");
        Engine.scenes["GamePlay"] = Level;
        Engine.scenes["GameOver"] = Results;
    }

    // The menus' part: the stage and level chosen, then the level opens.
    public static void Start(int stage, int level)
    {
        Application.LoadLevel("Menu");
        Engine.Run(Engine.frame);
        PlayerPrefs.SetInt("isFromStage0" + stage, 1);
        PlayerPrefs.SetInt("currentLevel", level);
        Application.LoadLevel("Loading");
        Engine.Run(2 * Engine.frame);
    }

    // A button press or an enemy script's call, then a second of the game.
    public static void Act(string action)
    {
        if (action == "addScore")
        {
            GameController.addScore = true;
        }
        else
        {
            MethodInfo method = null;
            MonoBehaviour script = Engine.objects.Select(g => g.GetComponent<MonoBehaviour>())
                .FirstOrDefault(s => s != null && (method = s.GetType().GetMethod(action, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) != null);
            if (script == null) Console.WriteLine("no script here has " + action);
            else method.Invoke(script, null);
        }
        Engine.Run(1f);
    }

    // The kept objects of the menu scene, made once.
    static void Menu()
    {
        if (GameObject.Find("SoundController") == null)
        {
            SoundController sound = Kept("SoundController").AddComponent<SoundController>();
            sound.ref_AudioSource = sound.gameObject.AddComponent<AudioSource>();
            sound.gamePlayClip = new AudioClip { name = "gameplay" };
            sound.menusClip = new AudioClip { name = "menus" };
            sound.buttonsClip = new AudioClip { name = "button" };
        }
        if (GameObject.Find("Admob") == null) Kept("Admob").AddComponent<GoogleMobileAdsDemoScript>();
        if (GameObject.Find("GooglePlayGameServices") == null) Kept("GooglePlayGameServices").AddComponent<GooglePlayGameServicesController>();
    }

    static void Level()
    {
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.ref_totalEnemiesMetas = Enumerable.Range(0, 6).Select(i => new GameController.EnemyMeta { ref_startingPOS = At("SpawnPoint", i).transform }).ToArray();
        game.playerPosition = Enumerable.Range(0, PlayerPrefs.GetInt("currentLevel") + 1).Select(i => At("PlayerPosition", i)).ToArray();
        game.enemiesList = new[] { new GameObject("Zombie") };
        game.scorePrefab = new GameObject("+20");
        game.ref_gameText = Show("Counter").AddComponent<Text>();
        game.ref_textPts = Show("Points").AddComponent<Text>();
        game.ref_HealthSlider = Show("HealthBar").AddComponent<Image>();
        game.ref_damgeEffects = Show("DamageEffect", false);
        game.ref_Joystic = Show("Joystick", false);
        game.ref_objs = new[] { Show("PauseButton", false) };
        game.player = game.ref_playerController = new GameObject("Player");
        game.ref_PlayerAnim = game.player.AddComponent<Animation>();
        new GameObject("GamePlayCanvas").AddComponent<GamePlayCanvas>();
    }

    static void Results()
    {
        GameOverController results = new GameObject("GameOverController").AddComponent<GameOverController>();
        results.missionCompleteLabel = Show("MissionComplete", false);
        results.missionFailedLabel = Show("MissionFailed", false);
        results.nextButton = Show("Next", false);
        results.highScoreLabe = Show("NewHighScore", false);
        results.acheivmentScore = Show("ScoreMilestone", false);
        results.acheivmentLevel = Show("LevelMilestone", false);
        results.scoreValue = Show("Score").AddComponent<UILabel>();
        results.acheivmentScoreLabel = results.acheivmentScore.AddComponent<UILabel>();
        results.acheivmentLevelLabel = results.acheivmentLevel.AddComponent<UILabel>();
    }

    static GameObject Kept(string name)
    {
        GameObject obj = new GameObject(name);
        UnityEngine.Object.DontDestroyOnLoad(obj);
        return obj;
    }

    static GameObject At(string name, int i)
    {
        GameObject obj = new GameObject(name + i);
        obj.transform.position = new Vector3(i, i, i);
        return obj;
    }

    static GameObject Show(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        shown.Add(obj);
        return obj;
    }

    // What the player sees: the open scene, the shown objects with their texts, and the spawned ones.
    public static List<string> View()
    {
        List<string> lines = new List<string> { "scene: " + Application.loadedLevelName };
        foreach (GameObject obj in shown.Where(g => g != null && g.activeSelf))
        {
            string value = obj.GetComponent<Text>()?.text ?? obj.GetComponent<UILabel>()?.text ?? obj.GetComponent<Image>()?.fillAmount.ToString("0.00");
            lines.Add(value == null ? obj.name : obj.name + ": " + value);
        }
        lines.AddRange(Engine.objects.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(clones => clones.Key + " x" + clones.Count()));
        return lines;
    }
}

public static class Program
{
    // Arguments: the stage (1 to 7) and the level chosen in the menus.
    public static void Main(string[] args)
    {
        Scenes.Start(int.Parse(args[0]), int.Parse(args[1]));
        List<string> seen = Print(new List<string>());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Scenes.Act(line.Trim());
            seen = Print(seen);
        }
    }

    // Prints what changed since the last view.
    static List<string> Print(List<string> before)
    {
        List<string> now = Scenes.View();
        foreach (string line in now.Except(before)) Console.WriteLine("  " + line);
        return now;
    }
}
