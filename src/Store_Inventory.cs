using UnityEngine;

public class Store_Inventory : MonoBehaviour {
    // The medkits the player owns, which the store keeps under "Madikit".
    public int Get_Madikit()
    {
        return PlayerPrefs.GetInt("Madikit");
    }
}
