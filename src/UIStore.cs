/*
 * A canvas-based store: Item holds display data, and UIStoreV3 fills four button slots each frame
 * from either the powerup list or the gold tiers depending on isGoldShop. Button callbacks map the
 * pressed button's name to a slot index, then debit gold coins for powerups or start a Unibiller
 * purchase for coin packs, reporting views, purchases and the first click to SplytManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Plain serializable record of an item's sprite, cost, name and description, so arrays of it can
/// be edited in the inspector.
/// </summary>
[Serializable]
public class Item
{
    public Sprite image;
    public float cost;
    public string name = string.Empty;
    public string description = string.Empty;

    public Item(string Name, float Cost, string Description, Sprite spr)
    {
        description = Description;
        name = Name;
        cost = Cost;
        image = spr;
    }
}

public class UIStoreV3 : MonoBehaviour
{

   public Item[] shopItem;
   public Item[] goldTiers;

    private PurchasableItem[] currencies;

   public Text[] itemNames;
   public Text[] itemPrices;
   public Text currencyAmount;
   public Image[] itemImages;
   public Image[] currencyItemImages;
   public bool canFirstClick;
   public bool isGoldShop;
    public List<StoreItem> possibleItems = new List<StoreItem>();
    public bool firstTimeShopOpen = true;

    void Awake()
   {
        // Same four-slot order as the other store, with two Flashlight entries.
        possibleItems.Add(new FlashFreezeItem());
        possibleItems.Add(new RewindItem());
        possibleItems.Add(new FlashlightItem());
        possibleItems.Add(new FlashlightItem());

        // Copies each item into shopItem with the sprite already on the matching image; shopItem
        // and itemImages need at least four entries, and shopItem must already exist as an array.
        for (int l = 0; l < possibleItems.Count; l++)
        {
            Image itemImage = itemImages[l].GetComponent<Image>();

            shopItem[l] = new Item(possibleItems[l].name, possibleItems[l].cost,possibleItems[l].description,itemImage.sprite);
        }
   }

    void Start()
    {
       canFirstClick = true;
       firstTimeShopOpen = true;
    }

    void Update()
   {
        if ( Unibiller.Initialised && currencies == null)
        {
            currencies = Unibiller.AllPurchasableItems;
        }

        currencyAmount.text = Unibiller.GetCurrencyBalance("Gold Coin").ToString();

        // Every frame the four slots are rewritten from the current mode, and the coin icons
        // beside prices are shown only for powerups.
        if (isGoldShop == false)
        {
            for (int i = 0; i < possibleItems.Count; i++)
            {
                itemNames[i].GetComponent<Text>().text = shopItem[i].name;
                itemPrices[i].GetComponent<Text>().text = shopItem[i].cost.ToString();

                Image itemImage = itemImages[i].GetComponent<Image>();
                itemImage.sprite = shopItem[i].image;
                currencyItemImages[i].enabled = true;
            }
        }

        else
        {
            for (int i = 0; i < possibleItems.Count; i++)
            {
                itemNames[i].GetComponent<Text>().text = goldTiers[i].name;
                itemPrices[i].GetComponent<Text>().text = goldTiers[i].cost.ToString();

                Image itemImage = itemImages[i].GetComponent<Image>();
                itemImage.sprite = goldTiers[i].image;
                currencyItemImages[i].enabled = false;
            }
        }
    }

    public void purchaseItem(Button buttonPressed)
    {
        // Button names img1 to img4 map to slots 0 to 3; any other name falls back to slot 0.
        int objectPressed = 0;

        if(buttonPressed.name == "img1")
        {
            objectPressed = 0;
        }

        if(buttonPressed.name == "img2")
        {
            objectPressed = 1;
        }

        if(buttonPressed.name == "img3")
        {
            objectPressed = 2;
        }

        if(buttonPressed.name == "img4")
        {
            objectPressed = 3;
        }

        if(isGoldShop == false)
        {
            // The cost is cast to decimal for the debit; when the debit fails nothing is reported
            // here.
            if (Unibiller.DebitBalance("Gold Coin", (decimal)possibleItems[objectPressed].cost))
            {
                SplytManager.PurchasedPowerupEvent(possibleItems[objectPressed].name , possibleItems[objectPressed].cost.ToString());
            

                if (canFirstClick)
                {
                    SplytManager.FirstClickEvent(possibleItems[objectPressed].name + "Purchase");
                    canFirstClick = false;
                }
            }
        }
        else
        {
                // Starts the real-money purchase for the pack at the same index and reports
                // interest, whatever the outcome.
                Unibiller.initiatePurchase(currencies[objectPressed], string.Empty);
                SplytManager.PurchaseInterest(currencies[objectPressed].name);

            if (canFirstClick)
            {
                SplytManager.FirstClickEvent(currencies[objectPressed].name + "Purchase Interest");
                canFirstClick = false;
            }
        }

        // Reached with canFirstClick still true only when a powerup debit failed, since both other
        // paths clear it; it then reports the bare item name.
        if (canFirstClick)
        {
            SplytManager.FirstClickEvent(possibleItems[objectPressed].name );
            canFirstClick = false;
        }
    }

    public void changeDescription(Button buttonPressed)
    {
        int objectPressed = 0;

        // Looked up by object name on each call, so the scene needs an object named
        // description_txt with a Text component.
        Text descriptionObj = GameObject.Find("description_txt").GetComponent<Text>();

        if(buttonPressed.name == "img1")
        {
            objectPressed = 0;
        }
        else if(buttonPressed.name == "img2")
        {
            objectPressed = 1;
        }
        else if(buttonPressed.name == "img3")
        {
            objectPressed = 2;
        }
        else if(buttonPressed.name == "img4")
        {
            objectPressed = 3;
        }

        // Shows the slot's description from the active list and reports the view to SplytManager.
        if (isGoldShop == true)
        {
            descriptionObj.text = goldTiers[objectPressed].description;

            if (canFirstClick)
            {
                SplytManager.FirstClickEvent(goldTiers[objectPressed].name + "description");
                canFirstClick = false;
            }
            SplytManager.GoldViewed(goldTiers[objectPressed].name);
        }
        else
        {
            descriptionObj.text = possibleItems[objectPressed].description;

            if (canFirstClick)
            {
                SplytManager.FirstClickEvent(possibleItems[objectPressed].name + "description");
                canFirstClick = false;
            }
            SplytManager.ItemViewedPowerup(possibleItems[objectPressed].name, possibleItems[objectPressed].cost);
        }
    }

    public void changeShop(Button buttonPressed)
    {
        // The counter toggles the mode, the two tab buttons set it directly; any button name still
        // counts as the first click.
        if (buttonPressed.name == "currencyCounter")
        {
            isGoldShop = !isGoldShop;
        }
        
        else if(buttonPressed.name == "currencyButton")
        {
            isGoldShop = true;
        }
        
        else if (buttonPressed.name == "powerupsButton")
        {
            isGoldShop = false;
        }
    
        if (canFirstClick)
        {
            SplytManager.FirstClickEvent("Change Shop");
            canFirstClick = false;
        }
    }

    public void backToMenuButton()
    {
        if(canFirstClick)
        {
            SplytManager.FirstClickEvent("BackButton");
            canFirstClick = false;
        }

        // Returns to the scene at build index 0 after reporting the first click.
        Application.LoadLevel(0);
    }
}
