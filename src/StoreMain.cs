/*
 * Drives the in-game store screen: three step buttons switch between a carousel of tower canvases,
 * a power-up canvas and a gold-coin canvas, and purchase buttons either start a real-money
 * Unibiller purchase or spend Gold Coin on power-up uses. Panels are hidden by zeroing a
 * CanvasGroup alpha and disabling the Canvas and shown the reverse way, so each referenced canvas
 * and arrow needs a CanvasGroup. The Show methods set the onTowers, onPowerUps and onCurrencies
 * flags, which Update reads each frame to swap step icons while also refreshing the coin balance
 * and saved use counts.
 */
using UnityEngine;
using UnityEngine.UI;


public class StoreMain : MonoBehaviour {
    //tower menus
    public Canvas[] towerCanvasSystem;
    /// <summary>
    /// Index of the tower canvas shown or last shown; the Swap methods keep it within 0 to 2.
    /// </summary>
    public int canvasIndex;
    public Button rightArrow;
    public Button leftArrow;

    //Step bar menus.
    public bool onTowers;
    public bool onPowerUps;
    public bool onCurrencies;
    //buttons on store end
    public Button mainMenuButton;

    //icons of the currently used canvas
    public Image towerStepImage, powerUpStepImage, currenciesStepImage;
    public Sprite activeStepImage, inactiveStepImage;
    public Text totalCurrency;


    public Button TowerStep, powerUpsStep, CurrenciesStep;
    public Canvas IGCCanvas, powerUpCanvas;
    public Button freezePurchase, flashlightPurchase, rewindPurchase;
    public Text freezeUsesText, flashlightUsesText, rewindUsesText;
    public Text description;

    //In game currency shop
    public Button IGC60, IGC180, IGC320, IGC600;
    /// <summary>
    /// Filled once from Unibiller.AllPurchasableItems after initialisation; the gold buttons read
    /// slots 0 to 3.
    /// </summary>
    PurchasableItem[] currencies;
    public bool canFirstClick;
    public bool isGoldShop;

    public bool firstTimeShopOpen = true;

	void Awake() {
            int towerIndex         = 0;
            int powerUpIndex     = 0;
            int currenciesIndex = 0;
	}

    void Start() {
        canFirstClick = true;
        firstTimeShopOpen = true;

        // Hides the first three tower canvases; towerCanvasSystem needs at least three entries,
        // each with a CanvasGroup.
        for (int i = 0; i <= 2; i++) {
            towerCanvasSystem[i].GetComponent<CanvasGroup>().alpha = 0;
            towerCanvasSystem[i].enabled = false;
        }

        onTowers = false;
        onPowerUps = false;
        onCurrencies = false;

        // The store opens on power-ups, which also hides the tower canvas at canvasIndex and the
        // gold canvas.
        ShowPowerUps();
    }


    void Update() {
        totalCurrency.GetComponent<Text>().text = Unibiller.GetCurrencyBalance("Gold Coin").ToString();

        // Fetches the product list on the first frame after Unibiller reports it is initialised;
        // until then currencies stays null.
        if (Unibiller.Initialised && currencies == null) {
            currencies = Unibiller.AllPurchasableItems;
        }

        if (onPowerUps) { powerUpStepImage.sprite = activeStepImage;}
        else { powerUpStepImage.sprite = inactiveStepImage;}

        if (onCurrencies) { currenciesStepImage.sprite = activeStepImage;}
        else { currenciesStepImage.sprite = inactiveStepImage;}

        if (onTowers) { towerStepImage.sprite = activeStepImage;}
        else { towerStepImage.sprite = inactiveStepImage;}

        // Shows the counts the purchase methods save under these keys, 0 when none is saved.
        freezeUsesText.GetComponent<Text>().text = PlayerPrefs.GetInt("Flash Freeze").ToString();
        flashlightUsesText.GetComponent<Text>().text = PlayerPrefs.GetInt("Flashlight").ToString();
        rewindUsesText.GetComponent<Text>().text = PlayerPrefs.GetInt("Rewind").ToString();
    }

    public void MenuButtonPressed(Button menuButton) {
        // Loads the scene at build index 0.
        Application.LoadLevel(0);
    }
    
    public void IGC60PurchaseInitiate(Button IGC60) {

        // Each gold button uses a fixed slot of currencies, so the item order in the billing
        // inventory decides which pack is bought, and the list must already be loaded.
        Unibiller.initiatePurchase(currencies[0], string.Empty);
    }
    public void IGC180PurchaseInitiate(Button IGC180) {
        Unibiller.initiatePurchase(currencies[1], string.Empty);
    
    }
    public void IGC320PurchaseInitiate(Button IGC320) {
        Unibiller.initiatePurchase(currencies[2], string.Empty);
    }
    public void IGC600PurchaseInitiate(Button IGC600) {
        Unibiller.initiatePurchase(currencies[3], string.Empty);
    }

    public void FreezePurchaseInitiate(Button freezePurchase) {
        // Spends 30 coins for one Flash Freeze use; with fewer than 30 nothing happens. The new
        // count goes under the key Update displays.
        if (Unibiller.GetCurrencyBalance("Gold Coin") >= 30) {
            Unibiller.DebitBalance("Gold Coin", 30);
            PowerUpInventory.Instance.freeze.Uses++;
            PlayerPrefs.SetInt("Flash Freeze", PowerUpInventory.Instance.freeze.Uses);
            PlayerPrefs.Save();
        }
    }
    public void FlashlightPurchaseInitiate(Button flashlightPurchase) {
        // Same pattern at 60 coins for a Flashlight use.
        if (Unibiller.GetCurrencyBalance("Gold Coin") >= 60) {
            Unibiller.DebitBalance("Gold Coin", 60);
            PowerUpInventory.Instance.flashLight.Uses++;
            PlayerPrefs.SetInt("Flashlight", PowerUpInventory.Instance.flashLight.Uses);
            PlayerPrefs.Save();
        }
    }
    public void RewindPurchaseInitiate(Button RewindPurchase) {
        // Same pattern at 90 coins for a Rewind use.
        if (Unibiller.GetCurrencyBalance("Gold Coin") >= 90) {
            Unibiller.DebitBalance("Gold Coin", 90);
            PowerUpInventory.Instance.rewind.Uses++;
            PlayerPrefs.SetInt("Rewind", PowerUpInventory.Instance.rewind.Uses);
            PlayerPrefs.Save();
        }
    }

    public void TowerStepPress(Button TowerStep) {      ShowTowers();
                                                     }

    public void PowerUpsStepPress(Button PowerUpsStep) {    ShowPowerUps();}

    public void CurrenciesStepPress(Button Currencies) { ShowCurrencies();}


    void ShowTowers() {
        onCurrencies = false;
        onPowerUps = false;
        onTowers = true;

        // Arrows appear only in the tower view; the other views hide them.
        ShowArrows();

        IGCCanvas.GetComponent<CanvasGroup>().alpha = 0;
        IGCCanvas.enabled = false;

        powerUpCanvas.GetComponent<CanvasGroup>().alpha = 0;
        powerUpCanvas.enabled = false;

        // Shows the tower canvas last viewed, since canvasIndex persists across view switches.
        towerCanvasSystem[canvasIndex].GetComponent<CanvasGroup>().alpha = 1;
        towerCanvasSystem[canvasIndex].enabled = true;
    }

    void ShowPowerUps() {
        onCurrencies = false;
        onPowerUps = true;
        onTowers = false;

        HideArrows();

        IGCCanvas.GetComponent<CanvasGroup>().alpha = 0;
        IGCCanvas.enabled = false;

        towerCanvasSystem[canvasIndex].GetComponent<CanvasGroup>().alpha = 0;
        towerCanvasSystem[canvasIndex].enabled = false;

        powerUpCanvas.GetComponent<CanvasGroup>().alpha = 1;
        powerUpCanvas.enabled = true;
    }

    void ShowCurrencies() {
        onCurrencies = true;
        onPowerUps = false;
        onTowers = false;

        HideArrows();

        towerCanvasSystem[canvasIndex].GetComponent<CanvasGroup>().alpha = 0;
        towerCanvasSystem[canvasIndex].enabled = false;

        powerUpCanvas.GetComponent<CanvasGroup>().alpha = 0;
        powerUpCanvas.enabled = false;

        IGCCanvas.enabled = true;
        IGCCanvas.GetComponent<CanvasGroup>().alpha = 1;
        
    }

    void ShowArrows() {
        leftArrow.GetComponent<CanvasGroup>().alpha     = 1;
        leftArrow.enabled = true;

        rightArrow.GetComponent<CanvasGroup>().alpha     = 1;
        rightArrow.enabled = true;
    }

    void HideArrows() {
        rightArrow.GetComponent<CanvasGroup>().alpha    = 0;
        rightArrow.enabled = false;

        leftArrow.GetComponent<CanvasGroup>().alpha     = 0;
        leftArrow.enabled = false;
    }

    public void RightArrowPressed(Button rightArrow) {
        SwapRight();
    }

    public void LeftArrowPressed(Button leftArrow) {
        SwapLeft();
    }

    void SwapRight() {
        towerCanvasSystem[canvasIndex].GetComponent<CanvasGroup>().alpha = 0;
        towerCanvasSystem[canvasIndex].enabled = false;

        // Wraps forward through three canvases: 0 to 1, 1 to 2, 2 back to 0.
        if (canvasIndex == 2) canvasIndex = 0;
        else canvasIndex++;

        towerCanvasSystem[canvasIndex].GetComponent<CanvasGroup>().alpha = 1;
        towerCanvasSystem[canvasIndex].enabled = true;
    }

    void SwapLeft() {
        towerCanvasSystem[canvasIndex].GetComponent<CanvasGroup>().alpha = 0;
        towerCanvasSystem[canvasIndex].enabled = false;

        // Wraps backward: 0 goes to 2, otherwise the index drops by one.
        if (canvasIndex == 0) canvasIndex = 2;
        else canvasIndex--;

        towerCanvasSystem[canvasIndex].GetComponent<CanvasGroup>().alpha = 1;
        towerCanvasSystem[canvasIndex].enabled = true;
    }

    /// <summary>
    /// Copies an item's description text into the shared description label.
    /// </summary>
    void DescriptionChange(Text itemDescription) {
        description.text = itemDescription.text;
    }
} 

/// <summary>
/// Serializable record of a gold tier's name, description, image and cost; strings default to
/// empty.
/// </summary>
[System.Serializable]
public class GoldTierDescription {
    public string name = string.Empty;
    public string description = string.Empty;
    public Texture image;
    public float  cost;
}
