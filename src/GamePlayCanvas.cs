using UnityEngine;

/// <summary>
/// Ends the level: opens the results screen, won or failed.
/// </summary>
public class GamePlayCanvas : MonoBehaviour {
    void Start()
    {
        Game_Controller.Instance.ref_GamePlayCanvas = this;
    }

    public void GameCompleted()
    {
        PlayerPrefs.SetInt("missionComplete", 1);
        UnityEngine.Application.LoadLevel("GameOver");
    }

    // "missionComplete" stays at the 0 that GameController.Start stored.
    public void GameFailed()
    {
        UnityEngine.Application.LoadLevel("GameOver");
    }
}
