/*
 * Persistent singleton that owns the Flashlight, Freeze and Rewind instances set in the inspector,
 * plus two slots holding whichever are equipped. Awake keeps the first instance, destroys later
 * duplicates, fills the slots and copies stored use counts into static fields. Update advances all
 * three cooldowns and handles keyboard shortcuts. Static helpers let other code use or query the
 * power-ups through Instance.
 */
using UnityEngine;
using System;

public class PowerUpInventory : MonoBehaviour {
    public static PowerUpInventory Instance;

	/// <summary>
	/// These counts are snapshots taken in Awake; later uses change the PlayerPrefs value, not
	/// these fields.
	/// </summary>
	public static int FlashlightCount;
	public float FlashlightDamage;
	public float FlashlightCooldown;

	public static int FreezeCount;
	public float FreezeDuration;
	public float FreezeCooldown;

	public static int RewindCount;
	public int RewindWaveCount;
	public float RewindCooldown;

	public Flashlight flashLight;

	public Freeze freeze;

	public Rewind rewind;

	public PowerUp[] slots;

	void Awake()
	{
		//Check if instance already exists

		if(Instance == null)
		{
			// Slots are created only for the first instance, before any SetSlot call needs them.
			slots = new PowerUp[2];
			//if not, set instance to this
			Instance = this;
		}
		//If instance already exists and it's not this:
		else if(Instance != this)
		{
			//Then destroy this
			Destroy(gameObject);
			return;
		}

		SetSlot(0, flashLight);
		SetSlot(1, freeze);

		// Keeps the object across scene loads; OnLevelWasLoaded then rebuilds the rewind archives
		// for the new level.
		DontDestroyOnLoad(gameObject);
		RewindCount = rewind.Uses;

		FlashlightCount = flashLight.Uses;
		FreezeCount = freeze.Uses;
	}

	/// <summary>
	/// Uninitializes whatever the slot held, then initializes the new power-up before storing it.
	/// An invalid index logs an error and changes nothing. Nothing stops the same power-up from
	/// filling both slots.
	/// </summary>
	public void SetSlot(int index, PowerUp powerUp)
	{
		if (ValidIndex(index))
        {
			if (slots[index] != null) slots[index].Uninitialize();
			powerUp.Initialize();
			slots[index] = powerUp;
		}
	}

	public PowerUp GetSlot(int index)
    {
		if (ValidIndex(index))
        {
			return slots[index];
		}
		return null;
	}

	public void UsePowerUpSlot(int index)
	{
		if (ValidIndex(index))
        {
			slots[index].Use();
		}
	}

	public bool CanUsePowerUpSlot(int index)
	{
		if (ValidIndex(index))
        {
			return slots[index].CanUse();
		}
		return false;
	}

	bool ValidIndex(int index) {
		if (index < slots.Length && index >= 0) {
			return true;
		}
		Debug.LogError("Invalid slot index.");
		return false;
	}

	void OnLevelWasLoaded(int level)
	{
		// Reset reads the NightManager and AnxietyCounter singletons, and any exception it throws
		// is swallowed silently.
		try { 
			rewind.Reset();
		} catch(Exception)
		{
			
		}
	}

    public static void UsePowerUp(int slotIndex)
    {
        Instance.UsePowerUpSlot(slotIndex);
    }

	void Start () {
        try
        {
            rewind.Reset();
            Debug.Log("Resetting rewind power up");
        }
        catch(Exception)
        {
            
        }
	}
	
	public void Update () {
		flashLight.UpdateCooldown();
		freeze.UpdateCooldown();
		rewind.UpdateCooldown();

		if(Input.GetKeyDown(KeyCode.L))
		{
			flashLight.Use();
		}
		if(Input.GetKeyDown(KeyCode.F))
		{
			freeze.Use();
		}
		if(Input.GetKeyDown(KeyCode.B))
		{
			rewind.Use();
		}
		// P adds one use to each power-up. The Uses setter already saves, so the SetInt calls
		// below write the same values under the same keys again.
		if (Input.GetKeyDown(KeyCode.P))
		{
			flashLight.Uses++;
			freeze.Uses++;
			rewind.Uses++;

			PlayerPrefs.SetInt("Flashlight", Instance.flashLight.Uses);
			PlayerPrefs.SetInt("Flash Freeze", Instance.freeze.Uses);
			PlayerPrefs.SetInt("Rewind", Instance.rewind.Uses);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Use already decrements and saves through Uses. The returned count is the value after the
	/// attempt, and it is unchanged if CanUse refused.
	/// </summary>
	public static int UseFlashLight()
	{
		Instance.flashLight.Use();
		PlayerPrefs.SetInt("Flashlight", Instance.flashLight.Uses);
		PlayerPrefs.Save();
		return Instance.flashLight.Uses;
	}

	public static bool CanUseFlashLight()
	{
		return Instance.flashLight.CanUse();
	}
	
	public static int UseFreeze()
	{
		Instance.freeze.Use();
		return Instance.freeze.Uses;
	}

	public static bool CanUseFreeze()
	{
		return Instance.freeze.CanUse();
	}

	public static int UseRewind()
	{
		Instance.rewind.Use();
		PlayerPrefs.SetInt("Rewind", Instance.rewind.Uses);
		PlayerPrefs.Save();
		return Instance.rewind.Uses;
	}

	public static bool CanUseRewind()
	{
		return Instance.rewind.CanUse();
	}

	/// <summary>
	/// Accepts the names Freeze, Flashlight and Rewind, which differ from the Flash Freeze
	/// PlayerPrefs key; any other name gives 0.
	/// </summary>
	public static int GetPowerupCount(string name)
	{
		if (name == "Freeze") return Instance.freeze.Uses;
		if (name == "Flashlight") return Instance.flashLight.Uses;
		if (name == "Rewind") return Instance.rewind.Uses;

		return 0;
	}

	/// <summary>
	/// An unknown name leaves the slot untouched.
	/// </summary>
	public static void setPowerup(int index, string name) 
	{
		if (name == "Freeze") {
			Instance.SetSlot (index, Instance.freeze);
		} else if (name == "Flashlight") {
			Instance.SetSlot (index, Instance.flashLight);
		} else if (name == "Rewind") {
			Instance.SetSlot (index, Instance.rewind);
		}
	}
}
