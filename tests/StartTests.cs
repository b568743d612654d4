/*
 * Checks three start-up matters: earned achievements surviving a write to an XML file and a read
 * back, a screen dump taken right after a click that loads a scene, and the managers staying
 * single after the menu reloads. Each test starts its own session on a fresh data folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void AchievementDataKeepsEarnedAchievementsThroughItsFile()
	{
		Game.Start();
		string path = System.IO.Path.Combine(Game.DataPath, "written.xml");
		AchievementData data = new AchievementData();
		data.Add("A");
		data.Add("B");
		data.Earn("B");
		XDocumentIO.WriteToXDocument(path, data);

		AchievementData read = XDocumentIO.CreateFromXDocument<AchievementData>(path);

		// After the read, Earn refuses "B", which was earned before writing, and accepts "A".
		Assert.False(read.Earn("B"));
		Assert.True(read.Earn("A"));
	}

	[Fact]
	public void AScreenRightAfterAClickThatLoadsASceneShowsItStarted()
	{
		Game.Start();
		string shown = Game.Run("pref BedroomTutorialstars 3\nclick Level Select\nscreen");

		Assert.Contains("[ui text] Star Text: 3/57", shown);
	}

	[Fact]
	public void ReloadingTheMenuKeepsOneOfEachManager()
	{
		Game.Start();
		Game.Run("load 0\nwait 0.1");

		Assert.Single(Object.FindObjectsOfType<OptionsManager>());
		Assert.Single(Object.FindObjectsOfType<PowerUpInventory>());
	}
}
