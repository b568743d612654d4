/*
 * Runs the tower store screen: on start it hides the buttons of towers already unlocked, and each
 * purchase handler, wired to a button, checks the gold-coin balance held by Unibill, debits the
 * price, flags the tower as bought in PlayerPrefs and hides its button. Purchases also append the
 * tower to a comma-terminated StoreTowers string, and disabling the component closes that string
 * with a single '/' at its end, however many visits added to it, and saves. The per-tower
 * "X Purchased" keys written by the handlers are the same keys Start reads, so renaming one breaks
 * the restore on the next launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerPurchase : MonoBehaviour {

    /// <summary>
    /// Store buttons, one per tower; each needs a CanvasGroup on its GameObject, because hiding
    /// fetches it with GetComponent and would fail without it.
    /// </summary>
    public Button Soldier;
    public Button Penguin;
    public Button Teddy;
    public Button Blocks;
    public Button Firetruck;
    public Button Robot;
    public Button Helicopter;
    public Button Unicorn;
    public Button Lighthouse;

    /// <summary>
    /// Restores store state from the saved flags; a missing key reads as 0, so a fresh install
    /// shows every button.
    /// </summary>
    void Start () {

        if (PlayerPrefs.GetInt("Soldier Purchased") == 1)
        {
            // Alpha 0 makes the button invisible, and disabling the Button component stops it
            // reacting to clicks, while the GameObject itself stays active.
            Soldier.GetComponent<CanvasGroup>().alpha = 0;
            Soldier.enabled = false;
        }

        if (PlayerPrefs.GetInt("Penguin Purchased") == 1)
        {
            Penguin.GetComponent<CanvasGroup>().alpha = 0;
            Penguin.enabled = false;
        }

        if (PlayerPrefs.GetInt("Teddy Purchased") == 1)
        {
            Teddy.GetComponent<CanvasGroup>().alpha = 0;
            Teddy.enabled = false;
        }

        if (PlayerPrefs.GetInt("Blocks Purchased") == 1)
        {
            Blocks.GetComponent<CanvasGroup>().alpha = 0;
            Blocks.enabled = false;
        }

        if (PlayerPrefs.GetInt("Firetruck Purchased") == 1)
        {
            Firetruck.GetComponent<CanvasGroup>().alpha = 0;
            Firetruck.enabled = false;
        }

        if (PlayerPrefs.GetInt("Robot Purchased") == 1)
        {
            Robot.GetComponent<CanvasGroup>().alpha = 0;
            Robot.enabled = false;
        }

        if (PlayerPrefs.GetInt("Helicopter Purchased") == 1)
        {
            Helicopter.GetComponent<CanvasGroup>().alpha = 0;
            Helicopter.enabled = false;
        }

        if (PlayerPrefs.GetInt("Unicorn Purchased") == 1)
        {
            Unicorn.GetComponent<CanvasGroup>().alpha = 0;
            Unicorn.enabled = false;
        }

        if (PlayerPrefs.GetInt("Lighthouse Purchased") == 1)
        {
            Lighthouse.GetComponent<CanvasGroup>().alpha = 0;
            Lighthouse.enabled = false;
        }
    }

    void Update () {
	
	}

    /// <summary>
    /// Every purchase handler keeps this order: check balance, debit, set the flag, append to
    /// StoreTowers, save, then hide; prices rise by 50 per tower, from 50 for Soldier to 450 for
    /// Lighthouse.
    /// </summary>
    public void PurchaseSoldier(Button soldier)
    {
        // The balance must exceed the price: with exactly 50 coins nothing happens, and with 51
        // the debit leaves 1.
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 50)
        {
            Unibiller.DebitBalance("Gold Coin", 50);
            PlayerPrefs.SetInt("Soldier Purchased", 1);
			// Entries end in a comma, so after buying Soldier then Penguin the value is
			// "Soldier,Penguin,".
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Soldier,");
            // Saving right away writes the flag and the list to disk, so the unlock survives a
            // crash before OnDisable runs.
            PlayerPrefs.Save();
            Soldier.GetComponent<CanvasGroup>().alpha = 0;
            Soldier.enabled = false;
        }
    }

    public void PurchasePenguin(Button penguin)
    {
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 100)
        {
            Unibiller.DebitBalance("Gold Coin", 100);
            PlayerPrefs.SetInt("Penguin Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Penguin,");
            PlayerPrefs.Save();
            Penguin.GetComponent<CanvasGroup>().alpha = 0;
            Penguin.enabled = false;
        }
    }

    public void PurchaseTeddy(Button teddy)
    {
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 150)
        {
            Unibiller.DebitBalance("Gold Coin", 150);
            PlayerPrefs.SetInt("Teddy Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Teddy,");
            PlayerPrefs.Save();
            Teddy.GetComponent<CanvasGroup>().alpha = 0;
            Teddy.enabled = false;
        }
    }

    public void PurchaseBlocks(Button blocks)
    {
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 200)
        {
            Unibiller.DebitBalance("Gold Coin", 200);
            PlayerPrefs.SetInt("Blocks Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Blocks,");
            PlayerPrefs.Save();
            Blocks.GetComponent<CanvasGroup>().alpha = 0;
            Blocks.enabled = false;
        }
    }

    public void PurchaseFiretruck(Button firetruck)
    {
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 250)
        {
            Unibiller.DebitBalance("Gold Coin", 250);
            PlayerPrefs.SetInt("Firetruck Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Firetruck,");
            PlayerPrefs.Save();
            Firetruck.GetComponent<CanvasGroup>().alpha = 0;
            Firetruck.enabled = false;
        }
    }

    public void PurchaseRobot(Button robot)
    {
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 300)
        {
            Unibiller.DebitBalance("Gold Coin", 300);
            PlayerPrefs.SetInt("Robot Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Robot,");
            PlayerPrefs.Save();
            Robot.GetComponent<CanvasGroup>().alpha = 0;
            Robot.enabled = false;
        }
    }

    public void PurchaseHelicopter(Button helicopter)
    {
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 350)
        {
            Unibiller.DebitBalance("Gold Coin", 350);
            PlayerPrefs.SetInt("Helicopter Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Helicopter,");
            PlayerPrefs.Save();
            Helicopter.GetComponent<CanvasGroup>().alpha = 0;
            Helicopter.enabled = false;
        }
    }

    public void PurchaseUnicorn(Button unicorn)
    {
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 400)
        {
            Unibiller.DebitBalance("Gold Coin", 400);
            PlayerPrefs.SetInt("Unicorn Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Unicorn,");
            PlayerPrefs.Save();
            Unicorn.GetComponent<CanvasGroup>().alpha = 0;
            Unicorn.enabled = false;
        }
    }

    public void PurchaseLighthouse(Button lighthouse)
    {
        // This is the highest-priced tower; like the others, it leaves the balance and the prefs
        // untouched when the check fails.
        if (Unibiller.GetCurrencyBalance("Gold Coin") > 450)
        {
            Unibiller.DebitBalance("Gold Coin", 450);
            PlayerPrefs.SetInt("Lighthouse Purchased", 1);
			PlayerPrefs.SetString ("StoreTowers",PlayerPrefs.GetString("StoreTowers")+"Light House,");
            PlayerPrefs.Save();
            Lighthouse.GetComponent<CanvasGroup>().alpha = 0;
            Lighthouse.enabled = false;
        }
    }

	/// <summary>
	/// Runs whenever the component or its GameObject is disabled, closing StoreTowers with a single
	/// '/' and saving.
	/// </summary>
	void OnDisable()
	{
		// An empty list gets no separator; continuing the example, "Soldier,Penguin," becomes
		// "Soldier,Penguin,/", and a later visit's "Soldier,Penguin,/Teddy," becomes
		// "Soldier,Penguin,Teddy,/".
		if (PlayerPrefs.GetString ("StoreTowers") != string.Empty)
			PlayerPrefs.SetString ("StoreTowers", PlayerPrefs.GetString ("StoreTowers").Replace ("/", "") + '/');
		PlayerPrefs.Save ();
	}
}
