using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's objects and prefs are one for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine over, builds its scenes through the example's set-ups and reads what the
/// scripts log.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        Console.SetOut(log);
    }

    protected static GameController Game => Game_Controller.Instance.ref_gameController;

    protected static int Count(string name) => Engine.objects.Count(g => g.name == name);

    protected static bool Shows(string name) => GameObject.Find(name) != null;

    // Kills as the enemies' scripts report them, each scoring or not, then a frame.
    protected static void Kill(int kills, bool scored = false)
    {
        for (int i = 0; i < kills; i++)
        {
            GameController.addScore = scored;
            Game.UpdateGameStatus();
        }
        Engine.Run(Engine.frame);
    }

    // Hits as the enemies' scripts report them, until the player dies; returns their number.
    protected static int Die()
    {
        int hits = 0;
        for (; !Game.is_GameEventComplete; hits++) Game.updatePlayerHealthBar();
        return hits;
    }
}
