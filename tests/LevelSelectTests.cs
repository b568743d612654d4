// Level select: LevelSelectNew starts an unlocked night through towerSelector and refuses a locked
// one; the older tile select locks nights beyond highestUnlock and starts a tapped open one.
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
		Game.Run("pref BedroomTutorialstars 3\npref BedroomNight1stars 2\nload LevelSelect\nclick Room 1");
		Assert.Equal("Full Star", GameObject.Find("Round Tutorial Star 3").GetComponent<Image>().sprite.name);
		Assert.Equal("Empty Star", GameObject.Find("Round 1 Star 3").GetComponent<Image>().sprite.name);

		Assert.Contains("does not take clicks", Game.Run("click Play Button 3"));
		Object.FindObjectOfType<LevelSelectNew>().LoadNight3();
		Game.Run("wait 0.1");
		Assert.Equal("LevelSelect", Application.loadedLevelName);

		Game.Run("click Play Button 2");
		Assert.Equal("towerSelector", Application.loadedLevelName);
		Assert.Equal("LS", PlayerPrefs.GetString("CameFrom"));
		Assert.Equal("BedroomNight2", PlayerPrefs.GetString("StringLevelWanted"));
	}

	[Fact]
	public void NightTilesLockBeyondHighestUnlockAndATappedOpenTileStartsItsNight()
	{
		Game.Start("FullLevelSelect");
		Game.Run("pref highestUnlock 5\nload FullLevelSelect\nwait 0.1");
		string[] open = Object.FindObjectsOfType<NightSelect>().Where(n => n.transform.childCount == 0)
			.Select(n => n.roomName + n.nightNumber).OrderBy(s => s).ToArray();
		Assert.Equal(new[] { "Bedroom0", "Bedroom1", "Bedroom2", "Bedroom3", "LivingRoom1", "LivingRoom2" }, open);

		Game.Run("tap 1522 756\nwait 0.1");
		Assert.Equal("FullLevelSelect", Application.loadedLevelName);
		Game.Run("tap 1392 756");
		Assert.Equal("LivingRoom2", Application.loadedLevelName);
	}
}
