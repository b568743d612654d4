// Toys in a night through the host's night scenes: placed by dragging from either toy bar, sold and
// upgraded through their buttons, defending the night; and the rules they rest on: where a toy
// may stand, the refund, the damage each kind does to monsters and bosses, the Robot's chain and
// the Penguin's slow.
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

public class ToyTests
{
	public static string Cell(int x, int z)
	{
		// Projects the cell's ground point (x, 0, z) through the main camera and rounds it to
		// whole pixels for tap and drag commands.
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
		return Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
	}

	/// <summary>From the uGUI bar (after click TowerOptionN) or an icon, onto a cell.</summary>
	public static string Drag(string from, int x, int z)
	{
		// Presses at the source, then moves and releases over the same cell point. The 0.1 s wait
		// follows the release.
		return "down " + from + "\nmove " + Cell(x, z) + "\nup " + Cell(x, z) + "\nwait 0.1";
	}

	static string Icon(string key)
	{
		// The icons are located through the UI Camera, not the main camera that Cell uses.
		Vector3 p = GameObject.Find("UI Camera").GetComponent<Camera>().WorldToScreenPoint(GameObject.Find(key).transform.position);
		return Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
	}

	/// <summary>
	/// Towers whose isPlaced is false are left out.
	/// </summary>
	static TowerBase[] Placed() { return Object.FindObjectsOfType<TowerBase>().Where(t => t.isPlaced).ToArray(); }

	static TowerBase PlaceSoldier(int x, int z)
	{
		Game.StartNight1();
		Game.Run("wait 0.1\nclick TowerOption1\n" + Drag("960 40", x, z));
		// Single throws unless exactly one toy was placed.
		return Placed().Single();
	}

	[Fact]
	public void ADraggedToyTakesItsCostAndCellAndThePathGoesAroundIt()
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		GridManager grid = Object.FindObjectOfType<GridManager>();
		// Before anything is placed, cell (4,6) lies on path 0.
		Assert.Contains(Grid.points[4, 6], grid.paths[0]);

		string state = Game.Run("click TowerOption1\n" + Drag("960 40", 4, 6) + "\nstate");
		Assert.Contains("tower Soldier cell (4,6)", state);
		// The soldier costs 6 (20 to 14), occupies its cell and pushes path 0 around it, while the
		// path still ends at (11,4).
		Assert.Equal(14, CapManager.caps);
		Assert.True(Grid.points[4, 6].occupied);
		Assert.DoesNotContain(Grid.points[4, 6], grid.paths[0]);
		Assert.Same(Grid.points[11, 4], grid.paths[0].Last());

		Game.Run(Drag(Icon("Penguin"), 7, 7));
		// A penguin dragged from its icon costs 10, taking caps from 14 to 4.
		Assert.Equal(4, CapManager.caps);
		Assert.Contains("tower Penguin cell (7,7)", Game.Run("state"));
	}

	[Fact]
	public void SoldiersByThePathKillForCapsAndDefendTheNight()
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		foreach (var (x, z) in new[] { (1, 6), (9, 6), (10, 2) })
			Game.Run(Drag(Icon("Soldier"), x, z));
		// Three soldiers at 6 each take caps from 20 to 2.
		Assert.Equal(2, CapManager.caps);
		while (MonsterCounter.instance.deadMonsters == 0) Game.Run("wait 0.1");
		// Polls until the first kill, which pays 2 caps (2 to 4).
		Assert.Equal(4, CapManager.caps);

		Game.Run("wait 45");
		// The rest of the night ends with no anxiety and all three stars.
		Assert.Equal(0, AnxietyCounter.instance.anxiety);
		Assert.Equal(3, PlayerPrefs.GetInt("BedroomNight1stars"));
	}

	[Fact]
	public void SellingAToyThroughItsButtonRefundsAndFreesTheCell()
	{
		TowerBase toy = PlaceSoldier(4, 7);
		Vector3 at = Camera.main.WorldToScreenPoint(toy.transform.position);
		int x = Mathf.RoundToInt(at.x), y = Mathf.RoundToInt(at.y);
		string shown = Game.Run("tap " + x + " " + y + "\nscreen");
		// Tapping the placed toy shows Sell 192 pixels to its left and Upgrade 192 pixels to its
		// right, at the same height.
		Assert.Contains("[image] Sell(Clone): Sell at (" + (x - 192) + ", " + y + ")", shown);
		Assert.Contains("[image] Upgrade(Clone): Upgrade at (" + (x + 192) + ", " + y + ")", shown);

		// A tap on another cell, (8,2), closes both buttons.
		Game.Run("tap " + Cell(8, 2) + "\nwait 0.1");
		Assert.Null(GameObject.Find("Sell(Clone)"));
		Game.Run("tap " + x + " " + y + "\ntap " + (x - 192) + " " + y + "\nwait 0.1");
		// The toy is reopened and Sell is tapped. The refund is 80 percent of 6, which is 4.8
		// rounded down to 4, so caps go to 18. The cell is freed and the Upgrade button goes too.
		Assert.Equal(14 + 4, CapManager.caps);
		Assert.False(Grid.points[4, 7].occupied);
		Assert.Empty(Placed());
		Assert.Null(GameObject.Find("Upgrade(Clone)"));
		Assert.Equal(0, Player.exceptionCount);
	}

	[Fact]
	public void UpgradingAToyTakesTheCostShortensItsDelayAndGreysOutWhenShort()
	{
		TowerBase toy = PlaceSoldier(4, 7);
		Vector3 at = Camera.main.WorldToScreenPoint(toy.transform.position);
		int x = Mathf.RoundToInt(at.x), y = Mathf.RoundToInt(at.y);
		string up = "tap " + (x + 192) + " " + y;
		Game.Run("tap " + x + " " + y + "\n" + up);
		// The first upgrade costs 3 (14 to 11) and sets fireDelay to 0.2.
		Assert.Equal(11, CapManager.caps);
		Assert.Equal(1, toy.upgradeCount);
		Assert.Equal(0.2f, toy.fireDelay, 4);

		string shown = Game.Run(up + "\n" + up + "\nscreen");
		// The second upgrade costs 6 (11 to 5). The third is refused with 5 caps, and the button
		// shows a grey tint with red at 0.502.
		Assert.Equal(5, CapManager.caps);
		Assert.Equal(2, toy.upgradeCount);
		Assert.Contains("Upgrade at (" + (x + 192) + ", " + y + ") tint RGBA(0.502", shown);
	}
}

public class ToyRuleTests
{
	[Fact]
	public void WallsTakenCellsTheOutsideAndShortCapsPlaceNothing()
	{
		Game.StartNight1();
		Game.Run("wait 0.1\nclick TowerOption1\n" + ToyTests.Drag("960 40", 4, 7));
		// After one soldier stands at (4,7), none of these four drops places a toy, so caps stay
		// at 14.
		foreach (var (x, z) in new[] { (5, 4), (4, 7), (13, 4), (3, -2) })
			Game.Run("click TowerOption1\n" + ToyTests.Drag("960 40", x, z));
		Assert.Equal(14, CapManager.caps);
		CapManager.caps = 5;
		// With 5 caps, a soldier costing 6 is refused even on a free cell.
		Game.Run("click TowerOption1\n" + ToyTests.Drag("960 40", 7, 7));
		Assert.Equal(5, CapManager.caps);
		Assert.False(Grid.points[7, 7].occupied);
		Assert.Single(Object.FindObjectsOfType<TowerBase>(), t => t.isPlaced);
	}

	[Theory]
	[InlineData(6, 4)]
	[InlineData(15, 12)]
	[InlineData(2, 1)]
	[InlineData(13, 10)]
	public void SellingRefundsEightTenthsOfTheCostRoundedDown(int cost, int refund)
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		// The toy comes straight from the prefab, not from the bar. Caps are set to 0 so that the
		// balance after Sell is the refund alone.
		GameObject toy = Object.Instantiate(Toys.Prefab("Soldier"), Grid.points[4, 7].position, Quaternion.identity);
		toy.GetComponent<TowerBase>().cost = cost;
		CapManager.caps = 0;
		Object.FindObjectOfType<TowerPlacement>().Sell(toy);
		Assert.Equal(refund, CapManager.caps);
	}

	[Fact]
	public void UpgradingThroughPlacementOnANightWithoutTutorialTakesTheCost()
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		GameObject toy = Object.Instantiate(Toys.Prefab("Soldier"), Grid.points[4, 7].position, Quaternion.identity);
		CapManager.caps = 10;
		// On night 1 an upgrade through TowerPlacement takes 3 of the 10 caps.
		Object.FindObjectOfType<TowerPlacement>().Upgrade(toy);
		Assert.Equal(7, CapManager.caps);
	}

	static MonsterBase Spawn(string key, float x)
	{
		// All test monsters stand on z -20 and differ only in x. In the penguin test, the larger x
		// is the one treated as in front.
		return Object.Instantiate(Monsters.Get(key), new Vector3(x, 0, -20), Quaternion.identity).GetComponent<MonsterBase>();
	}

	static float Health(MonsterBase m)
	{
		// currentHealth is private, so it is read by reflection. If the field is renamed, GetField
		// returns null and this call throws.
		return (float)typeof(MonsterHealth).GetField("currentHealth", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.GetComponent<MonsterHealth>());
	}

	[Theory]
	[InlineData("DustBunny", "Soldier", 1, 1.5f)]
	[InlineData("DustBunny", "Teddy", 2, 1.5f)]
	[InlineData("DustBunny", "Penguin", 0, 0.6f)]
	[InlineData("DustBunny", "Unicorn", 1, 0.75f)]
	[InlineData("DustBunny", "Light House", 1000, 1.5f)]
	[InlineData("DustBunny", "Helicopter", 1, 1.5f)]
	[InlineData("DustBunny", "Blocks", 0, 1.5f)]
	[InlineData("CoatBoss", "Robot", 1, 0.8f)]
	[InlineData("CoatBoss", "Firetruck", 1, 0.8f)]
	[InlineData("CoatBoss", "Penguin", 0, 0.48f)]
	[InlineData("CoatBoss", "Unicorn", 1, 0.4f)]
	[InlineData("CoatBoss", "Light House", 0, 0.8f)]
	[InlineData("CoatBoss", "Helicopter", 0, 0.8f)]
	public void EachToyKindDamagesAndSlowsMonstersAndBossesAsListed(string monster, string toy, float damage, float speed)
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		MonsterBase m = Spawn(monster, 5);
		Game.Run("wait 0.02");
		float before = Health(m);
		// The prefab's own TowerBase attacks, so no toy is instantiated.
		m.TowerAttack(Toys.Prefab(toy).GetComponent<TowerBase>());
		m.TakeSplashDamage(Toys.Prefab(toy).GetComponent<TowerBase>(), m.transform.position);
		Assert.Equal(damage, before - Health(m), 3);
		Assert.Equal(speed, m.GetComponent<MonsterMovement>().speed, 3);
	}

	[Fact]
	public void ALightHouseHitsAMonsterInRangeOnlyWhenItsFireDelayIsUp()
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		MonsterBase m = Spawn("SockWorm", 5);
		Game.Run("wait 0.02");
		Object.Instantiate(Toys.Prefab("Light House"), m.transform.position, Quaternion.identity).GetComponent<TowerBase>().OnTowerPlace();
		Game.Run("wait 0.5");
		// The SockWorm still has its 20 health at 0.5 s. By 1.1 s it has been hit, or it is gone,
		// which Unity's == null reports for a destroyed object.
		Assert.Equal(20f, Health(m));
		Game.Run("wait 0.6");
		Assert.True(m == null || Health(m) < 20f);
	}

	[Fact]
	public void TheRobotsLightningJumpsFourTimesHalvingEachTime()
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		MonsterBase[] row = Enumerable.Range(0, 6).Select(i => Spawn("SockWorm", 5 - i)).ToArray();
		// Each worm gets the scene's Lightning Pool before the attack.
		foreach (MonsterBase m in row) m.lightningPool = GameObject.Find("Lightning Pool").GetComponent<ObjectPool>();
		row[0].TowerAttack(Toys.Prefab("Robot").GetComponent<TowerBase>());
		// Worms stand at x 5 down to 0. The first takes 1 directly, then the four jumps deal 1,
		// 0.5, 0.25 and 0.125, and the sixth worm is beyond the chain.
		Assert.Equal(new[] { 1f, 1f, 0.5f, 0.25f, 0.125f, 0f }, row.Select(m => 20f - Health(m)));
	}

	[Fact]
	public void APenguinSlowsTheFrontmostUnslowedMonsterOnceForItsDuration()
	{
		Game.StartNight1();
		Game.Run("wait 0.1");
		MonsterBase front = Spawn("DustBunny", 4), back = Spawn("DustBunny", 3);
		Game.Run("wait 0.02");
		Penguin penguin = Object.Instantiate(Toys.Prefab("Penguin"), new Vector3(2, 0, -20), Quaternion.identity).GetComponent<Penguin>();
		// The penguin first targets the front bunny at x 4.
		Assert.Same(front.gameObject, penguin.DetectTargetMonster());
		front.TowerAttack(penguin);
		front.TowerAttack(penguin);
		// Two attacks give 0.6, not 1.5 × 0.4 × 0.4 = 0.24, so the slow applies once.
		Assert.Equal(0.6f, front.GetComponent<MonsterMovement>().speed, 3);
		// With the front bunny already slowed, the target moves to the back one.
		Assert.Same(back.gameObject, penguin.DetectTargetMonster());
		Game.Run("wait 2.1");
		// 2.1 s later the front bunny is back to its full 1.5.
		Assert.Equal(1.5f, front.GetComponent<MonsterMovement>().speed, 3);
	}
}
