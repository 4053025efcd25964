using UnityEngine;

/// <summary>
/// The one object that outlives scene loads: holds the store's inventory, the level being played and
/// the open level's controller and canvas.
/// </summary>
public class Game_Controller : MonoBehaviour {
    static Game_Controller instance;
    public Store_Inventory ref_Store_Inventory;
    public GameController ref_gameController;
    public GamePlayCanvas ref_GamePlayCanvas;

    // Made on first use, so it is there whenever a level loads, whether or not a menu ran before.
    public static Game_Controller Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("Game_Controller");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<Game_Controller>();
                instance.ref_Store_Inventory = obj.AddComponent<Store_Inventory>();
            }
            return instance;
        }
    }

    // The stored "currentLevel", which the results screen moves on after a win.
    public int selected_Level
    {
        get { return PlayerPrefs.GetInt("currentLevel"); }
    }
}
