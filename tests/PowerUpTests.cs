// Power-ups in a night through the host's night scenes: the flashlight kills, the freeze holds, the
// rewind restores an earlier wave; and the rules they rest on: use count and cooldown, the slot
// indices, the rewind's archive of waves.
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerUpTests
{
	/// <summary>
	/// Monster positions in the order FindObjectsOfType returns them. The freeze test compares two
	/// such arrays element by element.
	/// </summary>
	static Vector3[] Positions() { return Object.FindObjectsOfType<MonsterBase>().Select(m => m.transform.position).ToArray(); }

	[Fact]
	public void FlashlightKillsEveryMonsterOnceInItsCooldown()
	{
		Game.Start("LivingRoom1");
		Game.Run("key P\nkey P\nwait 10.5");
		// After 10.5 s five monsters are out, and the two presses of P show 2 uses on Slot 1.
		Assert.Equal(5, Object.FindObjectsOfType<MonsterBase>().Length);
		Assert.Contains("[ui button] Slot 1: 2", Game.Run("screen"));

		// One run covers the click, a screen dump, a one-second wait, key L and a second click.
		// The dump and the second click's refusal both end up in shown.
		string shown = Game.Run("click Slot 1\nscreen\nwait 1\nkey L\nclick Slot 1");
		Assert.Empty(Object.FindObjectsOfType<MonsterBase>());
		// All monsters die, caps reach 40, and the stored Flashlight count drops from 2 to 1.
		Assert.Equal(40, CapManager.caps);
		Assert.Equal(1, PlayerPrefs.GetInt("Flashlight"));
		Assert.Contains("[ui button] Slot 1: 1 (off)", shown);
		Assert.Contains("[image] Slot 1 Cooldown: Flashlight fill 1", shown);
		Assert.Contains("button Slot 1 does not take clicks", shown);
		// The cooldown image starts full at 1 and reads 0.69 two seconds later, so it drains while
		// the slot stays off.
		Assert.Contains("[image] Slot 1 Cooldown: Flashlight fill 0.69", Game.Run("wait 2\nscreen"));
	}

	[Fact]
	public void FreezeHoldsEveryMonsterForItsDuration()
	{
		Game.Start("LivingRoom1");
		Game.Run("key P\nwait 10.5\nclick Slot 2");
		Vector3[] frozen = Positions();
		Game.Run("wait 2.8");
		// After 2.8 s every position still matches the moment of the click, and the single Flash
		// Freeze use is spent.
		Assert.Equal(frozen, Positions());
		Assert.Equal(0, PlayerPrefs.GetInt("Flash Freeze"));

		Game.Run("wait 0.5");
		// By 3.3 s every monster has moved, and each is back to its prefab's speed.
		Assert.All(Positions().Zip(frozen), p => Assert.NotEqual(p.First, p.Second));
		Assert.All(Object.FindObjectsOfType<MonsterMovement>(), m => Assert.Equal(MonsterManager.instance.GetPrefab(m.name.Replace("(Clone)", "")).GetComponent<MonsterMovement>().speed, m.speed));
	}

	/// <summary>Drags a soldier from the toy bar onto a cell (screen point of the toys' README).</summary>
	static string Soldier(int x, int z)
	{
		// Maps the cell to a screen point 98.2 pixels per cell from (420, 147). Cell (2,6) gives
		// 616.4 by 736.2.
		string at = (420 + 98.2f * x) + " " + (147 + 98.2f * z);
		// Opens the toy bar, presses at 960 40, then moves and releases over the cell.
		return "click TowerOption1\ndown 960 40\nmove " + at + "\nup " + at + "\nwait 0.1\n";
	}

	[Fact]
	public void RewindRestartsTheLastWaveWithItsCapsAnxietyAndToys()
	{
		Game.Start("BedroomNight2");
		// Soldiers go down at 0 s, 19 s and 35 s, so each later wave starts with one more toy than
		// the one before.
		Game.Run("key P\n" + Soldier(2, 6) + "wait 19\n" + Soldier(7, 2) + "wait 16\n" + Soldier(8, 7));
		Night night = NightManager.instance.night;
		// In the third wave (index 2) there are 13 caps, anxiety 2 and three toys.
		Assert.Equal((2, 13, 2, 3), (night.currentWaveIndex, CapManager.caps, AnxietyCounter.instance.anxiety, Object.FindObjectsOfType<TowerBase>().Length));

		Game.Run("key B");
		// Key B goes back to wave index 1 with the 21 caps and anxiety 1 it began with.
		Assert.Equal((1, 21, 1), (night.currentWaveIndex, CapManager.caps, AnxietyCounter.instance.anxiety));
		// Only the first soldier remains and the later two cells are free again. No monster is
		// left, wave 2 is refilled to 3 monsters, and the Rewind count is spent.
		Assert.Equal(new Vector3(2, 0, 6), Object.FindObjectsOfType<TowerBase>().Single().transform.position);
		Assert.False(Grid.points[7, 2].occupied || Grid.points[8, 7].occupied);
		Assert.Empty(Object.FindObjectsOfType<MonsterBase>());
		Assert.Equal(3, night.waves[2].TotalMonsters());
		Assert.Equal(0, PlayerPrefs.GetInt("Rewind"));
	}
}

public class PowerUpRuleTests
{
	[Theory]
	[InlineData(0, 10.5f, false)]
	[InlineData(1, 9f, false)]
	[InlineData(1, 10.5f, true)]
	public void APowerUpIsUsedWithACountAfterItsCooldown(int count, float wait, bool used)
	{
		Game.Start("LivingRoom1");
		string shown = Game.Run("pref Flashlight " + count + "\nwait " + wait + "\nclick Slot 1\nkey L");

		Assert.Equal(!used, shown.Contains("button Slot 1 does not take clicks"));
		Assert.Equal(used ? 0 : 5, Object.FindObjectsOfType<MonsterBase>().Length);
		Assert.Equal(used ? 0 : count, PlayerPrefs.GetInt("Flashlight"));
		// No row leaves the flashlight usable at the end.
		Assert.False(PowerUpInventory.CanUseFlashLight());
	}

	[Theory]
	[InlineData(-1)]
	[InlineData(2)]
	public void ASlotOutsideTheTwoIsRefused(int index)
	{
		Game.Start();
		PowerUpInventory inventory = PowerUpInventory.Instance;
		PlayerPrefs.SetInt("Rewind", 1);
		// Slots -1 and 2 lie outside the two slots. Setting and using them must change nothing:
		// the slots stay flashlight then freeze, the Rewind use stays at 1, and the log gets the
		// message.
		PowerUpInventory.setPowerup(index, "Rewind");
		inventory.UsePowerUpSlot(index);

		Assert.Null(inventory.GetSlot(index));
		Assert.False(inventory.CanUsePowerUpSlot(index));
		Assert.Equal(new PowerUp[] { inventory.flashLight, inventory.freeze }, inventory.slots);
		Assert.Equal(1, PlayerPrefs.GetInt("Rewind"));
		Assert.Contains("Invalid slot index.", Host.Session.Log.ToString());
	}

	[Fact]
	public void RewindGoesBackToTheArchiveOfTheWaveBeforeAndANewNightStartsAtWaveOne()
	{
		Game.Start("BedroomNight2");
		Rewind rewind = PowerUpInventory.Instance.rewind;
		// A zero cooldown and three uses let Use run three times in a row.
		rewind.CooldownTime = 0f;
		rewind.Uses = 3;
		Night night = NightManager.instance.night;

		CapManager.caps = 40;
		rewind.WaveBegan(0);
		CapManager.caps = 50;
		rewind.WaveBegan(1);
		rewind.Use();
		// The rewind during wave 1 restores wave 0's 40 caps, while currentWaveIndex reads 1.
		Assert.Equal((1, 40), (night.currentWaveIndex, CapManager.caps));

		CapManager.caps = 45;
		rewind.WaveBegan(1);
		rewind.Use();
		// Wave 1 begins again with 45 caps, yet the rewind still gives wave 0's 40, not the value
		// just recorded.
		Assert.Equal((1, 40), (night.currentWaveIndex, CapManager.caps));

		rewind.WaveBegan(1);
		CapManager.caps = 25;
		rewind.Reset();
		CapManager.caps = 0;
		rewind.Use();
		// Reset stores the 25 caps held at that moment, so a rewind after caps drop to 0 gives
		// index 0 and 25.
		Assert.Equal((0, 25), (night.currentWaveIndex, CapManager.caps));
	}
}
