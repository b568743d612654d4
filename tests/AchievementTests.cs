// Achievements earned once, saved in AchievementData.xml and read back; the night's objects that
// award them; the level records in Levels.xml; and the rules the awards rest on.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	/// <summary>
	/// Subscribes a new handler to AchievementEarned and keeps each awarded name up to its first
	/// underscore, so a name "A_B" is recorded as "A"; the list fills as awards happen after this
	/// call.
	/// </summary>
	static List<string> Earned()
	{
		List<string> earned = new List<string>();
		AchievementsManager.AchievementEarned += name => earned.Add(name.Split('_')[0]);
		return earned;
	}

	/// <summary>
	/// Reads a file from the game's data folder as text, so a test can look at what the game wrote.
	/// </summary>
	static string File(string name) { return System.IO.File.ReadAllText(Path.Combine(Game.DataPath, name)); }

	[Fact]
	public void FirstOnesFreeIsEarnedSavedAndNotEarnedAgainAfterARestart()
	{
		Game.Start();
		// Splitting on the marker yields one more piece than there are matches, so 19 pieces mean
		// 18 entries, all not yet earned, in a freshly written file.
		Assert.Equal(18, File("AchievementData.xml").Split("earned=\"False\"").Length - 1);
		string shown = Game.Run("wait 1.5");

		// The Social stub refuses every report, so the log line shows that the award reached the
		// service call even though it answered false.
		Assert.Contains("report progress 100 on " + AchievementsManager.FirstOnesFree + "; no service, answered false", shown);
		Assert.Contains("name=\"" + AchievementsManager.FirstOnesFree + "\" earned=\"True\"", File("AchievementData.xml"));
		// Restarts on the same data folder, so the saved file is read back and the award already
		// marked earned must not fire again.
		Game.Start("0", Game.DataPath);
		Assert.DoesNotContain("Awarded", Game.Run("wait 1.5"));
	}

	[Fact]
	public void AnUnreadableAchievementFileGivesTheDefaultList()
	{
		Game.Start();
		// A cut-off element makes the XML unreadable; the restart must log the failure and write
		// the default list of 18 unearned entries again.
		System.IO.File.WriteAllText(AchievementsManager.DataFilePath, "<Achievements><Achievement");
		Game.Start("0", Game.DataPath);

		Assert.Contains("Loading File Failed", Session.Log.ToString());
		Assert.Equal(18, File("AchievementData.xml").Split("earned=\"False\"").Length - 1);
	}

	[Fact]
	public void AnEarnedTimeIsReadBackAfterTheLocaleChanges()
	{
		CultureInfo locale = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-GB");
			Game.Start();
			AchievementsManager.Award(AchievementsManager.Corn);
			string earned = TimeEarned("Corn");
			// Both times are parsed under en-US at the end, so they match only if the file stores
			// the time in a form that reads the same in either locale and the value survives
			// loading.
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Game.Start("0", Game.DataPath);
			// Awarding a second achievement after the restart rewrites the file, so Corn's time is
			// written again from what was loaded rather than left as first saved.
			AchievementsManager.Award(AchievementsManager.Ouch);

			Assert.Equal(System.DateTime.Parse(earned).ToUniversalTime(), System.DateTime.Parse(TimeEarned("Corn")).ToUniversalTime());
		}
		finally { CultureInfo.CurrentCulture = locale; }
	}

	static string TimeEarned(string name)
	{
		// Takes the timeEarned attribute of the earned entry whose name starts with the given name
		// and an underscore; it is empty when there is no such entry.
		return Regex.Match(File("AchievementData.xml"), name + "_[^\"]*\" earned=\"True\" timeEarned=\"([^\"]*)\"").Groups[1].Value;
	}

	[Fact]
	public void TapsInTheKitchenEarnToastOuchAndSkateboards()
	{
		Game.Start("Kitchen1");
		List<string> earned = Earned();
		// Five taps at the same world point, used twice around one-second waits.
		string casey = string.Concat(Enumerable.Repeat("tapworld 12.5 4\n", 5));
		Game.Run("tapworld 14 7\n" + casey + "wait 1\n" + casey + "wait 1.1");
		// FirstOnesFree is dropped because it can be awarded at the start of any run, regardless
		// of the taps.
		Assert.Equal(new[] { "DonyToast" }, earned.Where(n => n != "FirstOnesFree"));

		Game.Run(casey + casey + "tapworld -3 1\nload Kitchen2");
		// Seven taps climbing from y 1 to 7 at x -3 in the second kitchen.
		Game.Run(string.Join("\n", Enumerable.Range(1, 7).Select(z => "tapworld -3 " + z)));
		Assert.Equal(new[] { "DonyToast", "Ouch", "ThatsAlotOfSkateboard" }, earned.Where(n => n != "FirstOnesFree"));
		Assert.Equal(0, Player.exceptionCount);
	}

	[Fact]
	public void AMonsterAliveForAMinuteEarnsLikeHerdingACat()
	{
		Game.StartNight1();
		List<string> earned = Earned();
		// Movement is switched off so the spawned monster stays alive; 59 seconds must not earn
		// the award, and 60.1 seconds in total must.
		GameObject bunny = (GameObject)Object.Instantiate(MonsterManager.instance.GetPrefab("DustBunny"));
		bunny.GetComponent<MonsterMovement>().enabled = false;
		Game.Run("wait 59");
		Assert.DoesNotContain("LikeHerdingACat", earned);
		Game.Run("wait 1.1");
		Assert.Contains("LikeHerdingACat", earned);
	}

	[Fact]
	public void AnAchievementIsAwardedOnceAndAnUnknownNameIsRefused()
	{
		Game.Start();
		List<string> earned = Earned();
		AchievementsManager.Award(AchievementsManager.Corn);
		// The repeat must raise no second event, and the unknown name must be logged and never
		// written to the file.
		AchievementsManager.Award(AchievementsManager.Corn);
		AchievementsManager.Award("Nothing");

		Assert.Equal(new[] { "Corn" }, earned);
		Assert.Contains("Achievement not found: Nothing", Session.Log.ToString());
		Assert.DoesNotContain("Nothing", File("AchievementData.xml"));
	}

	static LevelData LoadedLevels()
	{
		// Reads the manager's private static field by reflection to see what it loaded.
		return (LevelData)typeof(LevelDataManager).GetField("data", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	[Fact]
	public void LevelRecordsRoundTripThroughLevelsXmlAndACorruptFileStartsEmpty()
	{
		Game.Start();
		LevelDataManager.CreateDefaultDataFile(new[] { "BedroomNight1", "Kitchen2" });
		string written = File("Levels.xml");
		Assert.Contains("name=\"Kitchen2\" victories=\"0\" defeats=\"0\" starsEarned=\"0\"", written);

		Game.Start("0", Game.DataPath);
		// The loaded records must turn back into exactly the text that was written.
		Assert.Equal(written, LoadedLevels().ToXElement().ToString());
		System.IO.File.WriteAllText(LevelDataManager.DataFilePath, "<LevelData><Level");
		Game.Start("0", Game.DataPath);
		Assert.Contains("Loading File Failed", Session.Log.ToString());
		// After the corrupt file is read, the records hold no level at all.
		Assert.Empty(LoadedLevels().ToXElement().Elements());
	}

	[Theory]
	[InlineData(5, 0, 3, 0, "ToyBlocks SlightDanger")]
	[InlineData(4, 0, 4, 49, "SlightDanger")]
	[InlineData(0, 3, 3, 50, "Bankroll SavingPrivateRyan SlightDanger")]
	[InlineData(5, 2, 2, 0, "ToyBlocks")]
	public void LevelEndCheckAwardsByTheToyCountsAndCaps(int blocks, int soldiers, int fireTrucks, int caps, string expected)
	{
		Game.Start("BedroomNight1");
		List<string> earned = Earned();
		LevelAchievementTracker tracker = LevelAchievementTracker.Instance;
		for (int i = 0; i < blocks; i++) tracker.TowerOfTypeBuilt(new GameObject().AddComponent<Blocks>());
		for (int i = 0; i < soldiers; i++) tracker.TowerOfTypeBuilt(new GameObject().AddComponent<Soldier>());
		for (int i = 0; i < fireTrucks; i++) tracker.TowerOfTypeBuilt(new GameObject().AddComponent<FireTruck>());
		CapManager.caps = caps;
		tracker.LevelEndCheck();

		// The rows bracket each count: 5 blocks earn ToyBlocks and 4 do not, 50 caps earn Bankroll
		// and 49 do not, 3 soldiers earn SavingPrivateRyan and 2 do not, 3 or 4 fire trucks earn
		// SlightDanger and 2 do not; CloseOneKid comes first in every row.
		Assert.Equal(("CloseOneKid " + expected).Split(' '), earned);
	}

	[Fact]
	public void TheFirstWaveAfterALongWaitInTheMenuEarnsNoLikeHerdingCats()
	{
		Game.Start();
		List<string> earned = Earned();
		// Five minutes pass in the menu before the night loads, and that time must not count
		// towards the LikeHerdingCats award.
		Game.Run("wait 300\nload BedroomNight1\ntap 1500 300\nwait 20");

		Assert.Contains("YukaTrophy", earned);
		Assert.DoesNotContain("LikeHerdingCats", earned);
	}

	[Fact]
	public void AToyPickedUpAndReturnedToTheBarIsNotCountedAsBuilt()
	{
		Game.StartNight1();
		// The first press and release at 960 40 puts the picked toy back on the bar, and only the
		// later drag places one.
		Game.Run("click TowerOption1\ndown 960 40\nmove 960 40\nup 960 40\nwait 0.1\nclick TowerOption1\n" + ToyTests.Drag("960 40", 4, 7));

		Assert.Equal(1, SplytManager.totalTowersPlaced);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void ATortoiseshellKilledOnlyBySoldiersEarnsThatOneKidWhoCouldntMaze(bool fireTruckHit, bool expected)
	{
		Game.Start("Kitchen1");
		List<string> earned = Earned();
		GameObject shell = (GameObject)Object.Instantiate(MonsterManager.instance.GetPrefab("Tortoiseshell"));
		Tortoiseshell monster = shell.GetComponent<Tortoiseshell>();
		if (fireTruckHit) monster.TowerAttack(new GameObject().AddComponent<FireTruck>());
		// Damage is set high enough that the single soldier hit finishes the monster, so only the
		// earlier fire truck hit decides the award.
		monster.SoldierDamage = 100f;
		monster.TowerAttack(new GameObject().AddComponent<Soldier>());

		Assert.Equal(expected, earned.Contains("ThatOneKidWhoCouldntMaze"));
	}
}
