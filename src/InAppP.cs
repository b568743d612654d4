/*
 * Keeps one billing manager alive across scene loads, hooks Unibiller's purchase and download
 * events, starts store initialisation, and on each completed purchase updates locally saved
 * spending totals and sends them to Mixpanel people properties. Awake makes the first copy the
 * static instance and destroys later ones. StoreItem adds to and removes from storeInventory
 * through that static instance, so it must exist before any item is bought or used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAPPP : MonoBehaviour {
    /// <summary>
    /// Holds items bought through StoreItem.Purchase; an entry leaves when its OnUse runs.
    /// </summary>
    public List<StoreItem> storeInventory = new List<StoreItem>();

    void Awake() {
        if (instance == null) {

            instance = this;
        }

        // A copy arriving with a newly loaded scene finds the existing instance and destroys its
        // own GameObject.
        if (instance == this) {
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }
    void Start() {
        // Without the inventory resource the object is deactivated, so no handlers are registered
        // and initialisation never starts.
        if (Resources.Load("unibillInventory.json") == null) {
            Debug.LogError("You must define your purchasable inventory within the inventory editor!");
            gameObject.SetActive(false);
            return;
        }

        // Set event handlers. These will be fired when various events occur,
        // such as a purchase completing or the store opening etc.
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onDownloadProgressedEvent += (string item, int progress) => { Debug.Log(item + " " + progress); };
        Unibiller.onDownloadFailedEvent += (string arg1, string arg2) => { Debug.LogError("Unibill download failed: " + arg2); };

		// Kick off the initialisation process, which queries the stores to determine
		// purchase availability and obtain price data etc.
		Unibiller.Initialise();
    }

    private void onBillerReady(UnibillState state) {
        Debug.Log("onBillerReady:" + state);
    }

    private void onTransactionsRestored(bool success) {
        Debug.Log("Transactions restored.");
    }

    private void onPurchased(PurchaseEvent e) {
        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);

        Debug.Log(string.Format("{0} has now been purchased {1} times.",
           e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        // Every completed purchase counts here, whatever the item; a missing key reads as 0, so
        // the first purchase stores 1.
        PlayerPrefs.SetInt("totalGoldPurchases", PlayerPrefs.GetInt ("totalGoldPurchases") + 1);
        // Packs are matched by display name, e.g. "Gold Coin: 180" adds 2.99 to USD Spent and 180
        // to Total Gold Accumulated; any other name changes neither total.
        if(e.PurchasedItem.name == "Gold Coin: 60") {
        PlayerPrefs.SetFloat("USD Spent", PlayerPrefs.GetFloat("USD Spent") + .99f);
        PlayerPrefs.SetInt("Total Gold Accumulated", PlayerPrefs.GetInt("Total Gold Accumulated") + 60);
        }
        else if (e.PurchasedItem.name == "Gold Coin: 180") {
            PlayerPrefs.SetFloat("USD Spent", PlayerPrefs.GetFloat("USD Spent") + 2.99f);
            PlayerPrefs.SetInt("Total Gold Accumulated", PlayerPrefs.GetInt("Total Gold Accumulated") + 180);
        }
        else if(e.PurchasedItem.name == "Gold Coin: 320") {
            PlayerPrefs.SetFloat("USD Spent", PlayerPrefs.GetFloat("USD Spent") + 4.99f);
            PlayerPrefs.SetInt("Total Gold Accumulated", PlayerPrefs.GetInt("Total Gold Accumulated") + 320);
        }
        else if (e.PurchasedItem.name == "Gold Coin: 600") {
            PlayerPrefs.SetFloat("USD Spent", PlayerPrefs.GetFloat("USD Spent") + 9.99f);
            PlayerPrefs.SetInt("Total Gold Accumulated", PlayerPrefs.GetInt("Total Gold Accumulated") + 600);
        }

       
        // Sends the refreshed totals, a purchase count keyed by the item's name and the current
        // Gold Coin balance for the stored distinct id.
        Mixpanel.SendPeople(Mixpanel.DistinctID, new Dictionary<string, object>
        {
            { "Total Gold Purchases", PlayerPrefs.GetInt("totalGoldPurchases") },

            { e.PurchasedItem.name + " Purchases", Unibiller.GetPurchaseCount(e.PurchasedItem) },
            { "Total U.S Dollars Spent", PlayerPrefs.GetFloat("USD Spent") },
            { "Current Gold", Unibiller.GetCurrencyBalance("Gold Coin")},
            { "Total Gold Accumulated", PlayerPrefs.GetInt("Total Gold Accumulated") }
        });

        // Writes the updated preferences to disk now rather than waiting for application exit.
        PlayerPrefs.Save();
    }

    private void onCancelled(PurchasableItem item) {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

    private void onFailed(PurchasableItem item) {
        Debug.Log("Purchase failed: " + item.Id);
    }

    public static InAPPP instance;
    private static Action<string, int> onProgress;
    private static Action<string, string> onError;
}
