// Stand-in for Unibill, the in-app billing plug-in. Billing answers unpaid: a real-money
// purchase always fails through onPurchaseFailed and credits nothing. The virtual-currency
// ledger is real: credit, debit (refused when the balance is short) and balance, kept in
// PlayerPrefs under "Unibill.balance.<currency id>". The purchasable items come from the
// inventory file Resources/unibillInventory.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}

// A product the stores sell, as listed in the inventory.
public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public string description { get; private set; }

	internal PurchasableItem(string id, string name, string description)
	{
		Id = id;
		this.name = name;
		this.description = description;
	}
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public string Receipt { get; private set; }

	internal PurchaseEvent(PurchasableItem purchasedItem, string receipt)
	{
		PurchasedItem = purchasedItem;
		Receipt = receipt;
	}
}

public static class Unibiller
{
	const string InventoryFile = "unibillInventory.json";
	const string BalanceKeyPrefix = "Unibill.balance.";

	// Billing never restores, cancels, completes or downloads anything, so some events are never raised.
#pragma warning disable 0067
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<string, int> onDownloadProgressedEvent;
	public static event Action<string, string> onDownloadFailedEvent;
#pragma warning restore 0067

	static PurchasableItem[] allPurchasableItems = new PurchasableItem[0];

	public static bool Initialised { get; private set; }

	// The items in inventory order (empty until Initialise has read the inventory).
	public static PurchasableItem[] AllPurchasableItems
	{
		get { return allPurchasableItems; }
	}

	public static void Initialise()
	{
		PurchasableItem[] items = ReadInventory();
		if (items == null)
		{
			Debug.LogError("Unibiller: could not read the inventory " + InventoryFile);
			Raise(UnibillState.CRITICAL_ERROR);
			return;
		}
		allPurchasableItems = items;
		Initialised = true;
		Debug.Log("Unibiller: initialised with " + items.Length + " purchasable items");
		Raise(UnibillState.SUCCESS);
	}

	static void Raise(UnibillState state)
	{
		Action<UnibillState> handler = onBillerReady;
		if (handler != null)
			handler(state);
	}

	// Reads { "currencies": [...], "items": [ { "id", "name", "description", ... } ] }; null if unusable.
	static PurchasableItem[] ReadInventory()
	{
		TextAsset asset = Resources.Load(InventoryFile) as TextAsset;
		if (asset == null)
			return null;
		var inventory = Facebook.MiniJSON.Json.Deserialize(asset.text) as Dictionary<string, object>;
		if (inventory == null)
			return null;
		object itemsValue;
		if (!inventory.TryGetValue("items", out itemsValue) || !(itemsValue is List<object>))
			return null;

		var items = new List<PurchasableItem>();
		foreach (object entry in (List<object>)itemsValue)
		{
			var fields = entry as Dictionary<string, object>;
			string id = fields == null ? null : Field(fields, "id");
			if (string.IsNullOrEmpty(id))
			{
				Debug.LogWarning("Unibiller: skipping an inventory item without an id");
				continue;
			}
			items.Add(new PurchasableItem(id, Field(fields, "name") ?? id, Field(fields, "description") ?? string.Empty));
		}
		return items.ToArray();
	}

	static string Field(Dictionary<string, object> fields, string key)
	{
		object value;
		return fields.TryGetValue(key, out value) ? value as string : null;
	}

	// No store can be reached: the purchase fails and nothing is credited.
	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		if (item == null)
		{
			Debug.LogError("Unibiller.initiatePurchase: no item");
			return;
		}
		Debug.Log("Unibiller.initiatePurchase: " + item.Id + " -> failed (billing unavailable)");
		Action<PurchasableItem> handler = onPurchaseFailed;
		if (handler != null)
			handler(item);
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		return 0;
	}

	public static decimal GetCurrencyBalance(string currencyId)
	{
		if (currencyId == null)
			return 0m;
		string stored = PlayerPrefs.GetString(BalanceKeyPrefix + currencyId, "0");
		decimal balance;
		if (decimal.TryParse(stored, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out balance))
			return balance;
		Debug.LogWarning("Unibiller: unreadable balance \"" + stored + "\" for " + currencyId + ", reading 0");
		return 0m;
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		if (currencyId == null || amount < 0m)
		{
			Debug.LogWarning("Unibiller.CreditBalance: refused " + amount + " " + currencyId);
			return;
		}
		decimal balance = GetCurrencyBalance(currencyId) + amount;
		StoreBalance(currencyId, balance);
		Debug.Log("Unibiller: credited " + amount + " " + currencyId + ", balance " + balance);
	}

	// Takes the amount off the balance; refused (false, balance unchanged) when the balance is short.
	public static bool DebitBalance(string currencyId, decimal amount)
	{
		if (currencyId == null || amount < 0m)
		{
			Debug.LogWarning("Unibiller.DebitBalance: refused " + amount + " " + currencyId);
			return false;
		}
		decimal balance = GetCurrencyBalance(currencyId);
		if (balance < amount)
		{
			Debug.Log("Unibiller: debit of " + amount + " " + currencyId + " refused, balance " + balance);
			return false;
		}
		balance -= amount;
		StoreBalance(currencyId, balance);
		Debug.Log("Unibiller: debited " + amount + " " + currencyId + ", balance " + balance);
		return true;
	}

	static void StoreBalance(string currencyId, decimal balance)
	{
		PlayerPrefs.SetString(BalanceKeyPrefix + currencyId, balance.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}
}
