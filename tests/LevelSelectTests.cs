// Level select: LevelSelectNew starts an unlocked night through towerSelector, refuses a locked one
// and counts every room's stars; the IMGUI selection offers each unlocked room once; the older tile
// select locks nights beyond highestUnlock and starts a tapped open one.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests
{
	[Fact]
	public void LevelSelectNewStartsAnOpenNightThroughTowerSelectorAndRefusesALockedOne()
	{
		Game.Start("LevelSelect");
		// Star counts are stored as preferences named after the room plus "stars". The scene is
		// then reloaded so it reads them, and Room 1 is opened to show its rounds.
		Game.Run("pref BedroomTutorialstars 3\npref BedroomNight1stars 2\nload LevelSelect\nclick Room 1");
		// The tutorial has 3 stars, so its third star is full. Night 1 has 2, so its third star is
		// empty.
		Assert.Equal("Full Star", GameObject.Find("Round Tutorial Star 3").GetComponent<Image>().sprite.name);
		Assert.Equal("Empty Star", GameObject.Find("Round 1 Star 3").GetComponent<Image>().sprite.name);

		Assert.Contains("does not take clicks", Game.Run("click Play Button 3"));
		// Night 3's button refuses the click. LoadNight3 is then called directly, to check that
		// the method also stays in LevelSelect.
		Object.FindObjectOfType<LevelSelectNew>().LoadNight3();
		Game.Run("wait 0.1");
		Assert.Equal("LevelSelect", Application.loadedLevelName);

		// An open night goes through towerSelector, leaving "LS" and the wanted level in
		// preferences, the same pair TowerSelectTests sets before loading that scene.
		Game.Run("click Play Button 2");
		Assert.Equal("towerSelector", Application.loadedLevelName);
		Assert.Equal("LS", PlayerPrefs.GetString("CameFrom"));
		Assert.Equal("BedroomNight2", PlayerPrefs.GetString("StringLevelWanted"));
	}

	[Fact]
	public void StarsOfEveryRoomCountTowardsTheTotal()
	{
		Game.Start("LevelSelect");
		Game.Run("pref BedroomTutorialstars 1\npref attic1stars 3\npref Garage3stars 2\nload LevelSelect");

		// The stars come from three different rooms: 1 + 3 + 2 = 6, shown over the fixed total.
		Assert.Equal("6/57", GameObject.Find("Star Text").GetComponent<Text>().text);
	}

	[Fact]
	public void TheIMGUISelectionOffersTheFirstRoomAndEachUnlockedRoomOnce()
	{
		Game.Start("LevelSelection");
		Assert.Equal(new[] { "Back to Menu", "Room 1" }, Buttons(Game.Run("screen")));

		// Setting the "Room 2" preference to 1 and reloading adds Room 2, while Room 1 still
		// appears only once.
		Game.Run("pref \"Room 2\" 1\nload LevelSelection");
		Assert.Equal(new[] { "Back to Menu", "Room 1", "Room 2" }, Buttons(Game.Run("screen")));
	}

	static string[] Buttons(string screen)
	{
		// Keeps only the button lines of the screen dump and strips the 9-character "[button] "
		// prefix, leaving the labels.
		return screen.Split('\n').Where(l => l.StartsWith("[button] ")).Select(l => l.Substring(9)).ToArray();
	}

	[Fact]
	public void NightTilesLockBeyondHighestUnlockAndATappedOpenTileStartsItsNight()
	{
		Game.Start("FullLevelSelect");
		Game.Run("pref highestUnlock 5\nload FullLevelSelect\nwait 0.1");
		// A tile with no child objects counts as open here. The names are sorted, so the order of
		// FindObjectsOfType does not matter.
		string[] open = Object.FindObjectsOfType<NightSelect>().Where(n => n.transform.childCount == 0)
			.Select(n => n.roomName + n.nightNumber).OrderBy(s => s).ToArray();
		// With highestUnlock 5, six tiles are open: Bedroom nights 0 to 3 and LivingRoom nights 1
		// and 2.
		Assert.Equal(new[] { "Bedroom0", "Bedroom1", "Bedroom2", "Bedroom3", "LivingRoom1", "LivingRoom2" }, open);

		// The first tap must leave the scene unchanged. The second must load LivingRoom2 itself,
		// without passing through towerSelector.
		Game.Run("tap 1522 756\nwait 0.1");
		Assert.Equal("FullLevelSelect", Application.loadedLevelName);
		Game.Run("tap 1392 756");
		Assert.Equal("LivingRoom2", Application.loadedLevelName);
	}
}
