// Tower selection (scene 4): toys and power-ups chosen for a night, the limits on choosing, the
// saved string formats, the toys bought in the store, and LevelInfoTS's tables.
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerSelectTests
{
	/// <summary>The selector for a night reached from the level select, with power-up uses.</summary>
	static string Select(string level, string commands, string unlocked = "")
	{
		// Sets what the selector reads: arrival from LS with the wanted level, 2 Flash Freeze, 3
		// Rewind and 1 Flashlight use, and the unlocked towers when given. Then it loads the
		// scene, runs the clicks and presses Play.
		return Game.Run("pref CameFrom LS\npref StringLevelWanted " + level + "\npref \"Flash Freeze\" 2\npref Rewind 3\npref Flashlight 1\n"
			+ (unlocked != "" ? "pref AllUnlockedTowers \"" + unlocked + "\"\n" : "") + "load towerSelector\nwait 0.1\n" + commands + "\nclick Play");
	}

	/// <summary>
	/// The slot power-ups by type name, comma joined, such as "Rewind,Freeze".
	/// </summary>
	static string Slots() { return string.Join(",", PowerUpInventory.Instance.slots.Select(p => p.GetType().Name)); }

	[Fact]
	public void ChosenToysAndPowerUpsStartTheNight()
	{
		Game.Start();
		// status1 and status3 choose Soldier and Teddy. After Steps, status3 and status2 fill the
		// two slots with Rewind and then Freeze.
		Select("LivingRoom1", "click status1\nclick status3\nclick Steps\nclick status3\nclick status2");

		Assert.Equal("LivingRoom1", Application.loadedLevelName);
		// A saved list puts a comma after each toy and closes with "/".
		Assert.Equal("Soldier,Teddy,/", PlayerPrefs.GetString("ChosenTowers"));
		Assert.Equal(new[] { "Soldier", "Teddy" }, Object.FindObjectsOfType<TowerOption>().Select(o => o.TowerName));
		Assert.Equal(new[] { "Soldier", "Teddy" }, Object.FindObjectOfType<TowerManager>().towerUnlocks.Select(t => t.prefab.name));
		Assert.Equal("Rewind,Freeze", Slots());
		Assert.Equal(0, Player.exceptionCount);
	}

	[Theory]
	[InlineData("Garage1", "", "status1\nclick status2\nclick status3\nclick status4\nclick Right\nclick status1\nclick status2", "Soldier,Penguin,Teddy,Blocks,Firetruck,/ Flashlight,Freeze")]
	[InlineData("BedroomNight2", "Soldier,Penguin,Teddy,/", "status1\nclick status2\nclick status3", "Soldier,Penguin,/ Flashlight,Freeze")]
	[InlineData("LivingRoom1", "", "Right\nclick status1\nclick Left\nclick status1", "Soldier,/ Flashlight,Freeze")]
	[InlineData("LivingRoom1", "", "Steps\nclick status3\nclick status2\nclick status1\nclick Steps\nclick status2", "Penguin,/ Rewind,Freeze")]
	[InlineData("LivingRoom1", "", "Steps\nclick status3", " Flashlight,Freeze")]
	public void ChoicesBeyondTheLimitsAreRefused(string level, string unlocked, string clicks, string chosen)
	{
		Game.Start();
		Select(level, "click " + clicks, unlocked);

		// The toys and slots are joined by a space so one string checks both. A row starting with
		// a space chose no toy, so it must stay in towerSelector with the slots at
		// Flashlight,Freeze.
		Assert.Equal(chosen, PlayerPrefs.GetString("ChosenTowers") + " " + Slots());
		Assert.Equal(chosen.StartsWith(" ") ? "towerSelector" : level, Application.loadedLevelName);
	}

	[Fact]
	public void ANightLoadedWithoutTowerSelectionOffersTheSavedToys()
	{
		Game.Start();
		// Loading the night directly, without the selector, offers the toys saved in ChosenTowers.
		Game.Run("pref ChosenTowers \"Soldier,Penguin,/\"\nload BedroomNight2");

		Assert.Equal(new[] { "Soldier", "Penguin" }, Object.FindObjectsOfType<TowerOption>().Select(o => o.TowerName));
		Assert.Equal(0, Player.exceptionCount);
	}

	[Fact]
	public void ToyBoughtInTheStoreIsOfferedOnce()
	{
		Game.Start();
		TowerSelector.AddNewTower("Robot");
		TowerSelector.AddNewTower("Light House");
		// Each AddNewTower adds the name and a comma before the closing "/".
		Assert.Equal("Robot,Light House,/", PlayerPrefs.GetString("StoreTowers"));

		Select("LivingRoom1", "click Right\nclick status2\nclick status4");

		// Both store toys picked from the right page are saved as chosen, and StoreTowers is
		// emptied once they have been offered.
		Assert.Equal("Robot,Light House,/", PlayerPrefs.GetString("ChosenTowers"));
		Assert.Equal("", PlayerPrefs.GetString("StoreTowers"));
	}

	[Fact]
	public void ToysBoughtOnTwoStoreVisitsAreBothOffered()
	{
		Game.Start();
		string buy = "load Store\nclick TowerStep\nclick Right Arrow\nclick {0}\nclick Main Menu\n";
		// Each visit buys one toy with the 600 coins and returns to the menu. StoreTowers must
		// keep both purchases, not only the last one.
		Game.Run("pref \"Unibill.balance.Gold Coin\" \"600\"\n" + string.Format(buy, "Robot") + string.Format(buy, "Firetruck"));
		Assert.Equal("Robot,Firetruck,/", PlayerPrefs.GetString("StoreTowers"));

		Select("LivingRoom1", "click Right\nclick status1\nclick status2");

		Assert.Equal(new[] { "Firetruck", "Robot" }, Object.FindObjectsOfType<TowerOption>().Select(o => o.TowerName));
	}

	[Theory]
	[InlineData("", null)]
	[InlineData("/", "")]
	[InlineData("Soldier,Light House,/", "Soldier|Light House")]
	public void ParseSelectedTowersReadsTheSavedList(string saved, string keys)
	{
		Game.Start();
		PlayerPrefs.SetString("ChosenTowers", saved);

		Assert.Equal(keys, TowerSelector.ParseSelectedTowers()?.Aggregate("", (a, k) => a == "" ? k : a + "|" + k));
	}

	[Theory]
	[InlineData(6, "BedroomTutorial", "Soldier")]
	[InlineData(12, "LivingRoom3", "Soldier,Penguin,Teddy,Blocks,Firetruck")]
	[InlineData(19, "attic1", "Soldier,Penguin,Teddy,Blocks,Firetruck,Robot,Unicorn,Light House")]
	[InlineData(24, "Garage3", "Soldier,Penguin,Teddy,Blocks,Firetruck,Robot,Unicorn,Light House,Helicopter")]
	public void LevelInfoNamesEachNightAndItsToys(int scene, string level, string toys)
	{
		Game.Start("towerSelector");

		Assert.Equal(level, LevelInfoTS.GetLevelName(scene));
		Assert.Equal(level, Host.BuildList.Names[scene]);
		Assert.Equal(toys, string.Join(",", LevelInfoTS.GetAvailableTowers(level)));
	}
}
