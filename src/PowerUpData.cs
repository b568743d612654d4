/*
 * Builds a static list of display records in the order flashlight, rewind, freeze. Each record
 * holds sprites, an inspector description, a fixed price and the current use count read from
 * PowerUpInventory. The list is created in Start, so GetPowerData returns null before any
 * PowerUpData has started. The counts are a snapshot and are not refreshed when uses change later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerupData
{
	public Sprite FrameSprite;
	public Sprite IconSprite;
	public string name;
	public int NumUses;
	public int prices;
	public string Description;

	public PowerupData(Sprite _FrameSprite, Sprite _IconSprite, string _name, int _NumUses, int _prices, string _Description)
	{
		FrameSprite = _FrameSprite;
		IconSprite = _IconSprite;
		name = _name;
		NumUses = _NumUses;
		prices = _prices;
		Description = _Description;
	}
}

public class PowerUpData : MonoBehaviour
{
	private PowerupData FlashlightData;
	private PowerupData FreezeData;
	private PowerupData RewindData;

	public Sprite FlashFrameSprite;
	public Sprite FlashIconSprite;
	public string FlashDesc;

	public Sprite FreezeFrameSprite;
	public Sprite FreezeIconSprite;
	public string FreezeDesc;

	public Sprite RewindFrameSprite;
	public Sprite RewindIconSprite;
	public string RewindDesc;
	/// <summary>
	/// Static, so each Start replaces the list for every caller.
	/// </summary>
	private static List<PowerupData> ThePowerups;
	public static PowerUpData Instance;

	/// <summary>
	/// PowerUpInventory.Instance must already exist here, because GetPowerupCount reads its
	/// power-ups.
	/// </summary>
	void Start()
	{
		Instance = this;
		FlashlightData = new PowerupData(FlashFrameSprite,FlashIconSprite, "Flashlight",PowerUpInventory.GetPowerupCount("Flashlight"), 90, FlashDesc);

		ThePowerups = new List<PowerupData>();
		ThePowerups.Add(FlashlightData);

		RewindData = new PowerupData(RewindFrameSprite, RewindIconSprite, "Rewind", PowerUpInventory.GetPowerupCount("Rewind"), 60, RewindDesc);
		ThePowerups.Add(RewindData);

		FreezeData = new PowerupData(FreezeFrameSprite, FreezeIconSprite,"Freeze",PowerUpInventory.GetPowerupCount("Freeze"), 30, FreezeDesc);
		ThePowerups.Add(FreezeData);

	}

	public static List<PowerupData> GetPowerData()
	{
		return ThePowerups;
	}


}
