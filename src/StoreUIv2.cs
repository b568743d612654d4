/*
 * Draws an immediate-mode GUI store with two views, powerups bought with gold coins and gold coin
 * packs bought through Unibiller, switched by the coin counter. Layout is in screen fractions
 * scaled by ratios against a 2148 x 1538 reference. Update keeps item descriptions in step with
 * PlayerPrefs counts and fetches the purchasable items once the billing layer is ready; OnGUI
 * draws every layer in order each pass. A successful powerup purchase raises the inventory count,
 * saves it, and briefly swaps the item's frame for the bought frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StoreUIv2 : MonoBehaviour
{
    public string itemDescriptionTxt;

    public Texture backgroundTexture;
   public Texture backButton;
   public Texture currencyButton;
   public Texture powerupsButton;
   public Texture headerBar;
  public Texture Freeze;
   public Texture Rewind;
    public Texture Flashlight;
   public Texture frameItem;
   public Texture frameItemBought;
   public Texture frameIGC;

   public Texture RewindLocked;
    public Texture FreezeLocked;
    public Texture FlashlightLocked;

   public Texture moneyCounter;

    /// <summary>
    /// Counts OnGUI passes the bought frame has been shown; reset to 0 when the highlight ends.
    /// </summary>
    public int timer;

   private bool goldShopOpen = false;

    /// <summary>
    /// Together with objectId, marks which slot shows the bought frame; objectId 100 means no slot.
    /// </summary>
    public bool frameBought = false;

   public GoldTierDescription[] goldTiers;

    /// <summary>
    /// Null until Unibiller reports it is initialised, then filled once in Update.
    /// </summary>
    private PurchasableItem[] currencies;

   public GUIStyle GUIStyleShop;
   public Font Georgia;

    private bool canFirstClick;

    public float screenWidthRatio;
   public float screenHeightRatio;

   /// <summary>
   /// These offsets are fixed from the screen size when the component is created and are not
   /// recomputed if the window is resized.
   /// </summary>
   private int shopItemX = (int)(Screen.width * 0.08f);
   private int shopItemY = (int)(Screen.height * 0.31f);

   private int spaceBetweenItems = (int)(Screen.width * 0.235f);

   private int headerBarX = (int)(Screen.width * 0.055f);

   private int itemNameY = (int)(Screen.height * 0.595f);
   private int itemDescriptionBoxY = (int)(Screen.height * 0.59f);

   private int priceY = (int)(Screen.height * 0.65f);

   private int logoX = (int)(Screen.width * 0.058f);
   private int logoY = (int)(Screen.height * 0.32f);

    public int objectId = 100;

    public bool displayingCurrencies = true;

    private int freezeUses;
    private int rewindUses;
    private int FlashlightUses;

    private List<StoreItem> possibleItems = new List<StoreItem>();

    void Start()
    {
       currencies = null;
       // Scale factors against the reference resolution; a 1075-pixel-high screen gives a height
       // ratio of about 0.7.
       screenWidthRatio = Screen.width / 2148.0f;
       screenHeightRatio = Screen.height / 1538.0f;

        Debug.Log(Screen.height);

        // Smaller screens get a larger base size before scaling: 720 px high gives 56 x 0.468,
        // about 26 points after truncation, while 1080 px gives 48 x 0.702, about 33.
        if(Screen.height <= 720 && Screen.height >= 512)
        {
           setGUIStyle(GUIStyleShop, 56 * screenHeightRatio, Georgia, Color.white);
        }
        else if(Screen.height < 512)
        {
           setGUIStyle(GUIStyleShop, 52 * screenHeightRatio, Georgia, Color.white);
        }
        else
        {
           setGUIStyle(GUIStyleShop, 48 * screenHeightRatio, Georgia, Color.white);
        }

        // Four slots, the last two both Flashlight items; the description indexes below assume
        // this order.
        possibleItems.Add(new FlashFreezeItem());
        possibleItems.Add(new RewindItem());
        possibleItems.Add(new FlashlightItem());
        possibleItems.Add(new FlashlightItem());

        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install shows x0.
        possibleItems[0].description = "Put them on ice for 4 seconds!    (x" + PlayerPrefs.GetInt("Flash Freeze").ToString() + " in inventory.)";
        possibleItems[1].description = "Mess up! Go back to the last wave and try again.     (x" + PlayerPrefs.GetInt("Rewind").ToString() + " in inventory.)";
       possibleItems[2].description = "Clear the entire field with a single click of the flashlight!    (x" + PlayerPrefs.GetInt("Flashlight").ToString() + " in inventory.)";
       possibleItems[3].description = "Clear the entire field with a single click of the flashlight!    (x" + PlayerPrefs.GetInt("Flashlight").ToString() + " in inventory.)";

       itemDescriptionTxt = "Welcome to the store! Click on an item to see a description and current inventory count!";

       canFirstClick = true;
       frameBought = false;
    }

    void Update()
   {
       if( Unibiller.Initialised && currencies == null)
        { 
           currencies = Unibiller.AllPurchasableItems;
        }

       // Rebuilt every frame so the inventory counts shown follow purchases saved to PlayerPrefs.
       possibleItems[0].description = "Put them on ice for 4 seconds!    (x" + PlayerPrefs.GetInt("Flash Freeze").ToString() + " in inventory.)";
       possibleItems[1].description = "Mess up! Go back to the last wave and try again.     (x" + PlayerPrefs.GetInt("Rewind").ToString() + " in inventory.)";
       possibleItems[2].description = "Clear the entire field with a single click of the flashlight!    (x" + PlayerPrefs.GetInt("Flashlight").ToString() + " in inventory.)";
       possibleItems[3].description = "Clear the entire field with a single click of the flashlight!    (x" + PlayerPrefs.GetInt("Flashlight").ToString() + " in inventory.)";
    }

    void OnGUI()
    {
       // Drawn first so the rest of the GUI appears on top of it.
       GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture);

        GUICurrentCurrency();

        GUITitleBar();

        // Only one of the two item rows is drawn per pass, chosen by goldShopOpen.
        if (goldShopOpen)
        {
            GUICurrencyShop();
        }
        else
        {
            GUIShopObjects();
        }

        GUIBottomActionButtons();
    }

    private void GUITitleBar()
    {
       int headerBarX = (int)(Screen.width * 0.055f);
       int headerBarY = (int)(Screen.height * 0.185f);


       // The bar image scales its height by the width ratio while the text rect uses the height
       // ratio, so the two rects can differ in height.
       GUI.Label(new Rect(headerBarX, headerBarY, headerBar.width * screenWidthRatio, headerBar.height * screenWidthRatio), headerBar, GUIStyle.none);
       GUI.Label(new Rect(headerBarX, headerBarY, headerBar.width * screenWidthRatio, headerBar.height * screenHeightRatio), itemDescriptionTxt, GUIStyleShop);
    }

    /// <summary>
    /// Changes the passed style in place; Start uses it on the shared shop style.
    /// </summary>
    private void setGUIStyle(GUIStyle style, float size, Font font, Color color)
    {
       style.fontSize = (int)size;
       style.font = font;
       style.normal.textColor = color;
       style.alignment = TextAnchor.MiddleCenter;
    }

    private void GUICurrentCurrency()
    {
       int coinTextX = (int)(Screen.width * 0.7f);
       int coinTextY = (int)(Screen.width * 0.847f);
       int playButtonY = (int)(Screen.height * 0.036f);
       int logoHeight = (int)(Screen.height * 0.039f);

       // The coin counter doubles as the toggle between powerup and gold coin views.
       if (GUI.Button(new Rect(coinTextX, playButtonY, moneyCounter.width * screenWidthRatio, moneyCounter.height * screenHeightRatio), moneyCounter, GUIStyle.none))
        {
            goldShopOpen = !goldShopOpen;

            if (canFirstClick)
            {
                canFirstClick = false;
            }
        }

        int txtCurrencyX = (int)(Screen.width * 0.64f);
        int txtCurrencyY = (int)(Screen.height * 0.025f);
       // Shows the gold coin balance as text over the counter area.
       GUI.Label(new Rect(txtCurrencyX, txtCurrencyY, moneyCounter.width * screenWidthRatio, moneyCounter.height * screenHeightRatio), Unibiller.GetCurrencyBalance("Gold Coin").ToString(), GUIStyleShop);
    }

    private void GUICurrencyShop()
    {
        // Costs and names are overwritten every pass, replacing any values set on these tiers;
        // goldTiers needs at least four entries.
        goldTiers[0].cost = 0.99f;
        goldTiers[1].cost = 2.99f;
        goldTiers[2].cost = 4.99f;
        goldTiers[3].cost = 9.99f;

        goldTiers[0].name = "Gold Coins: 60!";
        goldTiers[1].name = "Gold Coins: 180!";
        goldTiers[2].name = "Gold Coins: 320!";
        goldTiers[3].name = "Gold Coins: 600!";

        for (int i = 0; i < goldTiers.Length; i++)
        {
            Rect myRect = new Rect(logoX + (spaceBetweenItems * i), logoY, goldTiers[i].image.width * screenHeightRatio, goldTiers[i].image.height * screenHeightRatio);

            // Input.mousePosition counts y from the bottom while GUI rects count from the top, so
            // y is flipped: on a 1000 px screen a mouse y of 300 is GUI y 700. Hovering shows the
            // description without a click.
            if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
               itemDescriptionTxt = goldTiers[i].description;
            }

            if (GUI.Button(myRect, goldTiers[i].image, GUIStyle.none))
            {
               itemDescriptionTxt = goldTiers[i].description;

               if (canFirstClick)
                {
                    canFirstClick = false;
                }
            }

            // The frame and name label use the header bar's x offset while the icon uses logoX, so
            // the two rows line up only through the shared spaceBetweenItems step.
            GUI.Label(new Rect(headerBarX + (spaceBetweenItems * i), shopItemY, frameIGC.width * screenHeightRatio, frameIGC.height * screenHeightRatio), frameIGC);
            GUI.Label(new Rect(headerBarX + (spaceBetweenItems * i), itemNameY, frameIGC.width * screenHeightRatio, (150 * screenHeightRatio)), goldTiers[i].name, GUIStyleShop);
            // The button shows the cost with a dollar sign and starts a real-money purchase.
            if(GUI.Button(new Rect((headerBarX + (spaceBetweenItems * i)), priceY, frameIGC.width * screenHeightRatio, 200 * screenHeightRatio), "$ " + goldTiers[i].cost.ToString(), GUIStyleShop))
            {
                // The tier name picks the purchasable item: the 60-coin tier buys currencies[0],
                // 180 buys [1], 320 buys [2], 600 buys [3]; any other name buys nothing.
                if(goldTiers[i].name == "Gold Coins: 60!")
                {
                    Unibiller.initiatePurchase(currencies[0], string.Empty);
                }

                else if(goldTiers[i].name == "Gold Coins: 180!")
                {
                    Unibiller.initiatePurchase(currencies[1], string.Empty);
                }

                else if(goldTiers[i].name == "Gold Coins: 320!")
                {
                    Unibiller.initiatePurchase(currencies[2], string.Empty);
                }

                else if(goldTiers[i].name == "Gold Coins: 600!")
                {
                    Unibiller.initiatePurchase(currencies[3], string.Empty);
                }
            }
        }
    }

    private void GUIShopObjects()
    {
        for (int i = 0; i < possibleItems.Count; i++)
        {
            // Every icon rect takes its size from the Freeze texture, whatever the item.
            Rect myRect = new Rect(logoX + (spaceBetweenItems * i), logoY, Freeze.width * screenHeightRatio, Freeze.height * screenHeightRatio);

            if (myRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
               itemDescriptionTxt = possibleItems[i].description;
            }

            if(GUI.Button(myRect, getItemTexture(possibleItems[i].name, possibleItems[i].isLocked), GUIStyle.none))
            {
               itemDescriptionTxt = possibleItems[i].description;
            }

            // Slots other than objectId draw the plain frame; the bought slot draws the bought
            // frame for timer values 0 to 15, then on the next pass resets the state and draws no
            // frame that pass.
            if(frameBought == false)
            {
                GUI.Label(new Rect(headerBarX + (spaceBetweenItems * i), shopItemY, frameItem.width * screenHeightRatio, frameItem.height * screenHeightRatio), frameItem);
            }

            else if(frameBought && objectId == i)
            {
                // OnGUI can run several times per frame, so 16 passes is not the same as 16
                // frames.
                if (timer <= 15)
                {
                    GUI.Label(new Rect(headerBarX + (spaceBetweenItems * i), shopItemY, frameItem.width * screenHeightRatio, frameItem.height * screenHeightRatio), frameItemBought);
                    timer++;
                }

                else
                {
                    frameBought = false;
                    objectId = 100;
                    timer = 0;
                }
            }

            else
            {
                GUI.Label(new Rect(headerBarX + (spaceBetweenItems * i), shopItemY, frameItem.width * screenHeightRatio, frameItem.height * screenHeightRatio), frameItem);
            }
        
            GUI.Label(new Rect(headerBarX + (spaceBetweenItems * i), itemNameY, frameItem.width * screenHeightRatio, (150 * screenHeightRatio)), possibleItems[i].name, GUIStyleShop);
            // Buying needs the item unlocked; the item is then chosen by name, so both Flashlight
            // slots buy the same thing and both highlight slot 2.
            if(GUI.Button(new Rect((headerBarX + (spaceBetweenItems * i)) - 10, priceY, frameItem.width * screenHeightRatio, 200 * screenHeightRatio), possibleItems[i].cost.ToString(), GUIStyleShop) && possibleItems[i].isLocked == false)
            {
                if(possibleItems[i].name == "Flash Freeze")
                {
                    // Debits a fixed 30 coins here, not the item's cost field; only on success is
                    // the use count raised and saved under the same key the descriptions read.
                    if(Unibiller.DebitBalance("Gold Coin", 30))
                    {
                        objectId = 0;
                        frameBought = true;
                        PowerUpInventory.Instance.freeze.Uses++;
                        PlayerPrefs.SetInt("Flash Freeze", PowerUpInventory.Instance.freeze.Uses);
                        PlayerPrefs.Save();
                    }

                    if (canFirstClick)
                    {
                        canFirstClick = false;
                    }
                }
                else if(possibleItems[i].name == "Rewind")
                {
                    // The Rewind branch follows the Flash Freeze pattern at 60 coins, saving under
                    // the Rewind key.
                    if(Unibiller.DebitBalance("Gold Coin", 60))
                    {
                        objectId = 1;
                        frameBought = true;
                        PowerUpInventory.Instance.rewind.Uses++;
                        PlayerPrefs.SetInt("Rewind", PowerUpInventory.Instance.rewind.Uses);
                        PlayerPrefs.Save();
                    }

                    if (canFirstClick)
                    {
                        canFirstClick = false;
                    }
                }
                else if(possibleItems[i].name == "Flashlight")
                {
                    // Flashlight costs 90 coins and its count is saved under the Flashlight key,
                    // which both Flashlight descriptions read.
                    if(Unibiller.DebitBalance("Gold Coin", 90))
                    {
                        objectId = 2;
                        frameBought = true;
                        PowerUpInventory.Instance.flashLight.Uses++;
                        PlayerPrefs.SetInt("Flashlight", PowerUpInventory.Instance.flashLight.Uses);
                        PlayerPrefs.Save();
                    }

                    if (canFirstClick)
                    {
                        canFirstClick = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps an item name to its locked or unlocked icon; unknown names fall back to the unlocked
    /// Freeze icon.
    /// </summary>
    public Texture getItemTexture(string itemName, bool isLocked)
    {
        switch (itemName)
        {
            case "Rewind":
                if(isLocked)
                {
                    return RewindLocked;
                }
                else
                {
                    return Rewind;
                }

            case "Flash Freeze":
                if(isLocked)
                {
                    return FreezeLocked;
                }
                else
                {
                    return Freeze;
                }

            case "Flashlight":
                if(isLocked)
                {
                    return FlashlightLocked;
                }
                else
                {
                    return Flashlight;
                }

            default:
                return Freeze;
        }
    }


    private void GUIBottomActionButtons()
    {
        int backButtonY = (int)(Screen.height * 0.83f);

        if (GUI.Button(new Rect(headerBarX, backButtonY, backButton.width * screenWidthRatio, backButton.height * screenHeightRatio), backButton, GUIStyle.none))
        {
            if (canFirstClick)
            {
                canFirstClick = false;
            }

            // Loads the scene at build index 0.
            Application.LoadLevel(0);
        }
    }
}
