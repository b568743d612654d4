using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
/// <summary>
/// A general store Item for purchases in game
/// </summary>
public class StoreItem {
    public bool isLocked;
    public string description;

    public string currencyType = "Gold Coin";
    public int cost = 10;
    public string name = "Item";

    /// <summary>
    /// This procedure deducts coin amount from member cost, default StoreItem.Cost = 10. Currently Coin is the only usable currency.
    /// </summary>
    public void Purchase()
    {
        Unibiller.DebitBalance(currencyType, cost);
        InAPPP.instance.storeInventory.Add(this);
     
    }
    /// <summary>
    /// Stores behavior to do after item is purchased by the user
    /// </summary>
    public virtual void OnUse()
    {
        InAPPP.instance.storeInventory.Remove(this);
         
    }
}
