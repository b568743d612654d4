/*
 * Kept across scene loads, it unlocks every level by setting highestUnlock to int.MaxValue and
 * grants 100 Gold Coin through Unibill each time the store scene loads.
 */
using UnityEngine;

public class DEVMODE : MonoBehaviour {

	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("highestUnlock", int.MaxValue);
        PlayerPrefs.Save();
        DontDestroyOnLoad(gameObject);
	}

    void OnLevelWasLoaded(int level) {
        if (Application.loadedLevelName == "Store (Current)") {
            Unibiller.CreditBalance("Gold Coin", 100);
        }
    }

}
