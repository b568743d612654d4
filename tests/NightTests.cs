// A night through the host's night scenes: waves of monsters walk to the bed, the night ends in
// Game Over or with stars and coins; and the rules the night rests on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class NightTests
{
	[Fact]
	public void MonstersReachingTheBedEndTheNightInGameOver()
	{
		Game.Start("LivingRoom1");
		// At 10 s the state dump shows a dust bunny walking. After 25 s more, monsters have
		// reached the bed and the game-over box is showing.
		string shown = Game.Run("wait 10\nstate\nwait 25\nscreen");

		Assert.Contains("monster DustBunny(Clone) cell", shown);
		// Anxiety stops at its maximum of 10.
		Assert.Contains("anxiety 10/10", Game.Run("state"));
		Assert.Contains("[box] Game Over!", shown);
		Assert.Contains("[button] Retry", shown);
		// The loss is counted once in Nights Failed.
		Assert.Equal(1, PlayerPrefs.GetInt("Nights Failed"));
		Game.Run("gui Menu");
		// Leaving through the Menu button must load scene 0 and leave Time.timeScale at 1.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AWonNightGivesStarsAndCoinsAndContinuesThroughTowerSelection()
	{
		Game.StartNight1();
		// StartNight1 has already tapped the unlock card away, and 46 s let the night run to its
		// end.
		string shown = Game.Run("wait 46\nscreen");

		Assert.Contains("[box] Night complete!", shown);
		// A first win on night 1 earns 10 coins and 2 stars, which is 5 coins per star, and raises
		// highestUnlock and LastPlayedLevel to 5.
		Assert.Contains("[label] Earned: 10", shown);
		Assert.Equal(2, PlayerPrefs.GetInt("BedroomNight1stars"));
		Assert.Equal(10m, Unibiller.GetCurrencyBalance("Gold Coin"));
		Assert.Equal(5, PlayerPrefs.GetInt("highestUnlock"));
		Assert.Equal(5, PlayerPrefs.GetInt("LastPlayedLevel"));
		// Continue then goes the same way as the menu's Play with LastPlayedLevel 5: to
		// towerSelector with IntLevelWanted 8.
		Game.Run("gui Continue");
		Assert.Equal("towerSelector", Application.loadedLevelName);
		Assert.Equal(8, PlayerPrefs.GetInt("IntLevelWanted"));
	}

	[Fact]
	public void APerfectWavePlaysItsSoundOnce()
	{
		Game.Start("BedroomNight2");
		// Slot 1 is clicked 11 s in, once the wave is out.
		Game.Run("key P\nwait 11\nclick Slot 1\nwait 0.1");
		Assert.Contains("playing Perfect Wave", Game.Run("state"));
		// The sound must be playing 0.1 s after the click and must have stopped 1.5 s later, so it
		// is not started again.
		Assert.DoesNotContain("playing Perfect Wave", Game.Run("wait 1.5\nstate"));
	}

	[Fact]
	public void AMonsterBoxedInWaitsAndOneSlowedAtTheBedKeepsItsDoubledSpeed()
	{
		Game.StartNight1();
		Game.Run("wait 10");
		Transform walker = Object.FindObjectOfType<MonsterMovement>().transform;
		int x = Mathf.RoundToInt(walker.position.x), z = Mathf.RoundToInt(walker.position.z);
		// Every cell in the 3 by 3 block around the walker's rounded position is marked occupied,
		// so no step is open to it. The following second must pass without an exception.
		for (int i = x - 1; i <= x + 1; i++)
			for (int j = z - 1; j <= z + 1; j++) Grid.points[i, j].SetOccupied(true);
		Game.Run("wait 1");
		Assert.Equal(0, Player.exceptionCount);

		MonsterMovement bunny = ((GameObject)Object.Instantiate(MonsterManager.instance.GetPrefab("DustBunny"))).GetComponent<MonsterMovement>();
		// The short wait lets the new bunny run its start-up before it is slowed.
		Game.Run("wait 0.02");
		bunny.SlowDown(0.5f, 0.5f, 1f);
		bunny.SendMessage("OnReachBed");
		Game.Run("wait 0.6");
		// A speed of 3 is double the dust bunny's 1.5 in ToyRuleTests, so the doubling at the bed
		// must hold through the slow.
		Assert.Equal(3f, bunny.speed, 3);
	}

	[Fact]
	public void SmokeParticlesAreGrey()
	{
		Game.StartNight1();
		// Three particles are made, so more than one colour is checked. Only red is compared with
		// blue.
		GameObject[] smoke = Enumerable.Range(0, 3).Select(i => new GameObject()).ToArray();
		foreach (GameObject go in smoke) { go.AddComponent<SpriteRenderer>(); go.AddComponent<SmokeParticle>(); }
		Game.Run("wait 0.02");
		foreach (Color c in smoke.Select(go => go.GetComponent<SpriteRenderer>().color))
		{
			Assert.InRange(c.r, 0f, 1f);
			Assert.Equal(c.r, c.b);
		}
	}
}

public class NightRuleTests
{
	[Fact]
	public void PathsGoAroundWallsAndAvoidABlockedCell()
	{
		Game.StartNight1();
		// Path 0 must end at (11,4), and none of its points may be a non-floor cell.
		GridPt start = Grid.points[0, 4], end = Grid.points[11, 4];
		var path = Object.FindObjectOfType<GridManager>().paths[0];

		Assert.Same(end, path.Last());
		Assert.DoesNotContain(path, p => !p.floor);
		GridPt blocked = path[6];
		blocked.occupied = true;
		// The seventh point of the path is blocked. Its neighbours then rebuild their neighbour
		// lists so that later searches see the block.
		foreach (GridPt p in blocked.GetNeighbors(true)) p.UpdateNeighbors();
		var around = Pathfinding.AStar(start, end).ToList();
		// Two routes are checked: the A* result, and the chain of next links rebuilt from the end
		// and walked from the start until it reaches null.
		Pathfinding.RecalculatePrevDict(end);
		var walked = new System.Collections.Generic.List<GridPt>();
		for (GridPt p = start; p != null; p = p.next) walked.Add(p);

		Assert.Same(end, around.Last());
		Assert.Same(end, walked.Last());
		Assert.DoesNotContain(blocked, around.Concat(walked));
		Assert.DoesNotContain(around.Concat(walked), p => !p.floor);
	}

	[Theory]
	[InlineData(5, 4, 1, 1)]
	[InlineData(5, 6, 3, 1)]
	public void AFlyingPathGoesLeftAndDownToo(int x, int z, int endX, int endZ)
	{
		Game.StartNight1();
		Stack<GridPt> path = Pathfinding.FlyingAStar(Grid.points[x, z], Grid.points[endX, endZ]);
		// The path length is the larger of the two distances plus the start cell. From (5,6) to
		// (3,1) that is max(2, 5) + 1 = 6. The end is on top of the stack and the start at the
		// bottom.
		Assert.Equal(Mathf.Max(x - endX, z - endZ) + 1, path.Count);
		Assert.Same(Grid.points[endX, endZ], path.Peek());
		Assert.Same(Grid.points[x, z], path.Last());
	}

	[Fact]
	public void AGridWithTwoStartsAndTwoEndsKeepsEachPairsPathAndClampsAnEndOffTheGrid()
	{
		Game.Start("BedroomNight1");
		GridManager scene = Object.FindObjectOfType<GridManager>();
		GameObject go = new GameObject();
		// The object stays inactive while its fields are set, because Unity runs a component's
		// Awake only when its object becomes active.
		go.SetActive(false);
		GridManager grid = go.AddComponent<GridManager>();
		grid.placeIndicator = scene.placeIndicator;
		grid.lineRenderPrefab = scene.lineRenderPrefab;
		grid.startingPoints = new[] { new Vector3(0, 0, 4), new Vector3(0, 0, 7) };
		// The end at x 11.6 lies off the grid. The test expects it to be clamped, while its z of 4
		// is kept.
		grid.endPoints = new[] { new Vector3(11.6f, 0, 4), new Vector3(11, 0, 1) };
		go.SetActive(true);
		Game.Run("wait 0.02");
		grid.RecalculateSeenPaths(Grid.points[0, 0], true);

		// There is one path for each start and end pair, in start order: (start 0, end 0), (start
		// 0, end 1), (start 1, end 0), (start 1, end 1). That gives end z values of 4, 1, 4, 1,
		// and path 2 begins at (0,7).
		Assert.Equal(new[] { 4, 1, 4, 1 }, grid.paths.Select(p => p.Last().z));
		Assert.Same(Grid.points[0, 7], grid.paths[2][0]);
	}

	[Theory]
	[InlineData(2, 1.44f)]
	[InlineData(7, 2.48832f)]
	public void ARegularWaveSpawnsItsCountsByKindFromItsSeedWithHealthByWave(int index, float multiplier)
	{
		Game.StartNight1();
		RegularWave wave = new RegularWave { waveNumbers = new WaveNumbers { DustBunny = 3, Spider = 2 }, seed = 7, spawntime = 1, startDelay = 0, spawnCurve = AnimationCurve.Linear(0, 0, 1, 1) };
		wave.Initialize(index);
		wave.Update(0.5f);
		// Half of the 1 s spawn time has passed, and two of the five monsters are out. The next
		// 0.6 s finishes the wave.
		Assert.Equal(2, Object.FindObjectsOfType<MonsterBase>().Length);
		wave.Update(0.6f);

		System.Random seeded = new System.Random(7);
		int bunnies = 3, spiders = 2;
		var expected = new System.Collections.Generic.List<string>();
		// Rebuilds the expected order from the same seed. Each draw picks a bunny with the chance
		// of bunnies left over all monsters left, so 3/5 on the first draw.
		for (int i = 0; i < 5; i++)
			if ((float)seeded.NextDouble() < bunnies / (float)(bunnies + spiders)) { bunnies--; expected.Add("DustBunny"); }
			else { spiders--; expected.Add("Spider"); }
		MonsterBase[] spawned = Object.FindObjectsOfType<MonsterBase>();
		Assert.Equal(expected, spawned.Select(m => m.name.Replace("(Clone)", "")));
		Assert.Equal(0, wave.TotalMonsters());
		foreach (MonsterBase m in spawned)
		{
			float baseHealth = MonsterManager.instance.GetPrefab(m is Spider ? "Spider" : "DustBunny").GetComponent<MonsterHealth>().maxHealth;
			// Each monster's maxHealth must equal its prefab's value times the row's multiplier,
			// to 3 decimals.
			Assert.Equal(baseHealth * multiplier, m.GetComponent<MonsterHealth>().maxHealth, 3);
		}
	}

	[Fact]
	public void TheNightsCountersStopAtTheirLimits()
	{
		Game.StartNight1();
		MonsterCounter monsters = MonsterCounter.instance;
		// Seven increments leave deadMonsters at the total of 5. Reset clears the dead count but
		// keeps totalCount.
		for (int i = 0; i < 7; i++) monsters.Increment();
		Assert.Equal(5, monsters.deadMonsters);
		monsters.Reset();
		Assert.Equal(0, monsters.deadMonsters);
		Assert.Equal(5, monsters.totalCount);

		AnxietyCounter anxiety = AnxietyCounter.instance;
		anxiety.Increment();
		anxiety.Increment();
		Assert.Equal(2, anxiety.anxiety);
		Assert.Equal("Casey Worried", GameObject.Find("Casey").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(anxiety.gameOver);
		Object.Destroy(Camera.main.GetComponent<FMOD_StudioEventEmitter>());
		Game.Run("wait 0.02");
		// The camera's emitter is destroyed and a frame is allowed to pass before Start runs
		// again.
		anxiety.Start();
		anxiety.BossHit();
		anxiety.Increment();
		// After 2 points, BossHit and one more increment bring anxiety to its cap of 10, end the
		// night and count one failure.
		Assert.Equal(10, anxiety.anxiety);
		Assert.True(anxiety.gameOver);
		Assert.Equal(1, PlayerPrefs.GetInt("Nights Failed"));
	}

	[Fact]
	public void CapsPayForWhatTheyCoverAndSellingStopsWithTheNight()
	{
		Game.StartNight1();
		Assert.False(CapManager.Buy(21));
		// Buying 21 fails and buying 20 succeeds, so the night starts with 20 caps. The amount
		// spent is added to SplytManager's total.
		Assert.True(CapManager.Buy(20));
		Assert.Equal(20, SplytManager.totalCapsUsed);
		// Selling 8 gives the 8 caps back, and they show on screen.
		Assert.True(CapManager.Sell(8));
		Assert.Contains("[ui text] Caps: 8", Game.Run("screen"));

		Game.Run("wait 46");
		// Once the night is over, caps read 0, and a later sale is refused and adds nothing.
		Assert.Equal(0, CapManager.caps);
		Assert.False(CapManager.Sell(8));
		Assert.Equal(0, CapManager.caps);
	}

	[Theory]
	[InlineData(0, 0, 3, 15)]
	[InlineData(6, 0, 1, 5)]
	[InlineData(0, 2, 3, 5)]
	[InlineData(6, 3, 3, 0)]
	public void StarsFollowAnxietyAndOnlyNewStarsPay(int anxiety, int starsBefore, int stars, int coins)
	{
		Game.StartNight1();
		if (starsBefore > 0) PlayerPrefs.SetInt("BedroomNight1stars", starsBefore);
		// Polls every 0.1 s for at most 60 s until the night is over, then sets the anxiety that
		// the stars must follow.
		for (int i = 0; i < 600 && !NightManager.instance.nightOver; i++) Game.Run("wait 0.1");
		AnxietyCounter.instance.anxiety = anxiety;
		Game.Run("wait 1");

		Assert.Equal(stars, PlayerPrefs.GetInt("BedroomNight1stars"));
		Assert.Equal(coins, (int)Unibiller.GetCurrencyBalance("Gold Coin"));
	}
}
