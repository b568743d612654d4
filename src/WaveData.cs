/*
 * Defines a night's monster waves and the per-level win/loss records. Night.Initialize builds the
 * runtime wave list from copies of the regular waves, with the boss wave last. Night.Update then
 * drives the current wave, and NextWave advances through the list. Each wave counts time from
 * Initialize and starts spawning after startDelay. A RegularWave spawns on a curve, picks monster
 * types at random weighted by the counts remaining, and scales their health by wave index.
 * LevelDataManager loads the level records from persistent storage into a static shared by all
 * instances.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Xml.Linq;

#region BossWave

[System.Serializable]
public class BossWave:Wave {
    public GameObject boss;
    public bool useBossBounds = false;
    public Bounds bossSpawnBounds;

    GameObject bossInstance = null;

    public override void Update(float deltaTime) {
        base.Update(deltaTime);

        // The boss spawns on the first update where elapsed time reaches startDelay.
        if (timeSoFar >= startDelay && bossInstance == null) {
            // Without boss bounds, the boss can appear in any of the night's spawn areas.
            Bounds[] bounds = useBossBounds ? new Bounds[] { bossSpawnBounds } : NightManager.instance.night.spawnBounds;
            bossInstance = Spawn(boss, bounds);

            if (Application.loadedLevelName == "LivingRoom3") {
                Debug.Log("Living Room Resetting time scale");
                ControlPanelViewController.SetTimeScale();
            }
        }
    }
}

#endregion
#region LevelData

/// <summary>
/// firstCompleted defaults to DateTime.MinValue until it is set.
/// </summary>
public class LevelInfo {
    public int victories = 0;
    public int defeats = 0;
    public int starsEarned = 0;
    public DateTime firstCompleted;

    public LevelInfo() { }
    public LevelInfo(int victories, int defeats, int starsEarned, DateTime firstComplete) {
        this.victories = victories;
        this.defeats = defeats;
        this.starsEarned = starsEarned;
        firstCompleted = firstComplete;
    }
}

public class LevelData:IXDocReadable, IXDocArchivable, IXDocWritable{
    System.Collections.Generic.Dictionary<string, LevelInfo> levels = new System.Collections.Generic.Dictionary<string, LevelInfo>();

    public LevelData() { }

    /// <summary>
    /// A duplicate name is logged and the existing record is kept unchanged.
    /// </summary>
    public void Add(string name) {
        if (levels.ContainsKey(name)) {
            Debug.LogError("Duplicate Level Registration Ignored: " + name);
            return;
        }

        levels.Add(name, new LevelInfo());
    }

    #region IXDocArchivable implementation
    public System.Xml.Linq.XElement ToXElement() {
        // Each entry becomes one Level element with every field as an attribute. FromXElement
        // reads these same attribute names back.
        XElement element = new XElement("LevelData", levels.Select((lvl) => {
            return new XElement("Level",
                new XAttribute("name", lvl.Key),
                new XAttribute("victories", lvl.Value.victories),
                new XAttribute("defeats", lvl.Value.defeats),
                new XAttribute("starsEarned", lvl.Value.starsEarned),
                new XAttribute("firstComplete", lvl.Value.firstCompleted));
        }));

        return element;
    }

    public void FromXElement(System.Xml.Linq.XElement element) {
        // Descendants finds Level elements at any depth. A missing attribute throws
        // NullReferenceException and a non-numeric count throws FormatException.
        var levelElements = element.Descendants("Level");

        foreach (var l in levelElements) {
            string name = l.Attribute("name").Value;
            int victories = int.Parse(l.Attribute("victories").Value);
            int defeats = int.Parse(l.Attribute("defeats").Value);
            int starsEarned = int.Parse(l.Attribute("starsEarned").Value);
            DateTime firstComplete = DateTime.Parse(l.Attribute("firstComplete").Value);

            // Unlike Add(string), a name repeated in the file throws ArgumentException here.
            levels.Add(name, new LevelInfo(victories, defeats, starsEarned, firstComplete));
        }
    }
    #endregion
}


public class LevelDataManager:MonoBehaviour {
    /// <summary>
    /// This path is set only in Awake, so CreateDefaultDataFile needs some manager to have woken
    /// first.
    /// </summary>
    public static string DataFilePath;
    
    /// <summary>
    /// Being static, this survives scene loads, so only the first manager to start reads the file.
    /// </summary>
    static LevelData data;

	void Awake () {
        DataFilePath = Application.persistentDataPath + "/Levels.xml";
	}
	
    void Start() {
        if (data != null) return;
        
        data = XDocumentIO.CreateFromXDocument<LevelData>(DataFilePath);

        // A missing or unreadable file yields empty records, and nothing is written back here.
        if (data == null) {
            data = new LevelData();
        }
    }

	void Update(){}

    /// <summary>
    /// Overwrites the file with every name at zero counts. It does not touch the loaded static
    /// data.
    /// </summary>
    public static void CreateDefaultDataFile(string[] levelNames) {
        LevelData ld = new LevelData();

        foreach (string lvlName in levelNames) {
            ld.Add(lvlName);
        }

        XDocumentIO.WriteToXDocument(DataFilePath, ld);
    }


}

#endregion
#region Night

[System.Serializable]
public class Night {
    public RegularWave[] regularWaves;
    public BossWave bossWave;
    public Bounds[] spawnBounds;

    /// <summary>
    /// Runtime list built by Initialize. The serialized regularWaves array serves as the templates.
    /// </summary>
    public Wave[] waves;
    public int currentWaveIndex;

    /// <summary>
    /// Base of the per-wave health multiplier. maxHealthMultiplier caps its exponent.
    /// </summary>
    public float healthMultiplierByWave = 1.0f;
    public int maxHealthMultiplier = 5;

    /// <summary>
    /// The first wave is initialized lazily on the first Update, while NextWave initializes every
    /// later wave itself.
    /// </summary>
    bool initializeNext = true;

    #region Wave Control
    /// <summary>
    /// Must run before Update. For example, 3 regular waves plus a boss prefab give 4 waves, with
    /// the boss at index 3. A boss wave without a prefab is dropped.
    /// </summary>
    public void Initialize() {
        int numWaves = regularWaves.Length;
        if (bossWave != null && bossWave.boss != null) {
            numWaves++;
        }

        waves = new Wave[numWaves];

        for (int i = 0; i < regularWaves.Length; ++i) {
            waves[i] = new RegularWave(regularWaves[i]);
        }

        if (bossWave != null && bossWave.boss != null) {
            // The boss wave is used as-is rather than copied, so its spawn state lives on the
            // serialized object.
            waves[waves.Length - 1] = bossWave;
        }
    }

    public void Update(float deltaTime) {
        // Covers a night with no waves at all.
        if (currentWaveIndex >= waves.Length) return;

        if (initializeNext) {
            waves[currentWaveIndex].Initialize(currentWaveIndex);
            initializeNext = false;
        }

        waves[currentWaveIndex].Update(deltaTime);
    }

    public int TotalMonsters() {
        int ret = 0;
        // Regular waves report their remaining counts, so this total falls as monsters spawn; a
        // boss wave counts as one.
        foreach (var wave in waves) {
            ret += wave.TotalMonsters();
        }

        return ret;
    }

    public int MonstersInCurrentWave() {
        // Captured in Initialize, so this stays fixed while the wave spawns.
        return waves[currentWaveIndex].totalMonstersAtStart;
    }

    public bool VentOpen() {
        if (!HasNextWave()) return false;

        // True only when the current wave uses only the first spawn area and the next one uses all
        // areas.
        return !waves[currentWaveIndex + 1].onlyFirstSpawnBound && waves[currentWaveIndex].onlyFirstSpawnBound;
    }

    /// <summary>
    /// The order matters: PostWaveCheck runs on the wave just finished, the boss notice comes
    /// before the boss wave initializes, and PreWaveReset runs last. On the final wave it returns
    /// false without advancing, though PostWaveCheck still runs.
    /// </summary>
    public bool NextWave() {
        if (LevelAchievementTracker.Instance != null) {
            LevelAchievementTracker.Instance.PostWaveCheck();
        }

        if (currentWaveIndex < waves.Length - 1) {
            currentWaveIndex++;

            if (currentWaveIndex == waves.Length - 1 && bossWave != null && bossWave.boss != null) {
                NightManager.instance.OnBossWave();
            }

            waves[currentWaveIndex].Initialize(currentWaveIndex);

            if (LevelAchievementTracker.Instance != null) {
                LevelAchievementTracker.Instance.PreWaveReset();
            }
            
            return true;
        }

        return false;
    }

    public bool HasNextWave() {
        return currentWaveIndex < waves.Length - 1;
    }
    #endregion 

    public float TimeUntilWaveStarts() {
        // Goes negative once the wave has started: startDelay 5 and timeSoFar 2 give 3.
        return waves[currentWaveIndex].startDelay - waves[currentWaveIndex].timeSoFar;
    }

    public Bounds[] GetCurrentStartingBounds() {
        // Follows the same first-area rule that Spawn uses.
        if (waves[currentWaveIndex].onlyFirstSpawnBound) {
            return new Bounds[] { spawnBounds[0] };
        }

        return spawnBounds;
    }
}

#endregion
#region RegularWave

[System.Serializable]
public class RegularWave:Wave {
    /// <summary>
    /// Maps normalized time to the fraction of the wave that should have spawned by then.
    /// </summary>
    public AnimationCurve spawnCurve;
    public WaveNumbers waveNumbers;
    /// <summary>
    /// Seconds over which normalized time runs from 0 to 1.
    /// </summary>
    public float spawntime;
    public int seed;

    /// <summary>
    /// Seeded in Initialize, so the same seed repeats the same sequence of monster types.
    /// </summary>
    internal System.Random randomGen;

    int monstersSoFar = 0;

    /// <summary>
    /// The optional argument lets this act both as the parameterless constructor and as the copy
    /// constructor Night uses.
    /// </summary>
    public RegularWave(RegularWave copyFrom = null) {
        if (copyFrom == null) return;

        spawnCurve = copyFrom.spawnCurve;
        waveNumbers = copyFrom.waveNumbers;
        spawntime = copyFrom.spawntime;
        seed = copyFrom.seed;
        randomGen = copyFrom.randomGen;
        onlyFirstSpawnBound = copyFrom.onlyFirstSpawnBound;

        monstersSoFar = copyFrom.monstersSoFar;
        boundsRandom = copyFrom.boundsRandom;
        boundsSeed = copyFrom.boundsSeed;
        index = copyFrom.index;
        startDelay = copyFrom.startDelay;
        timeSoFar = copyFrom.timeSoFar;
        totalMonstersAtStart = copyFrom.totalMonstersAtStart;
    }

    public override void Initialize(int index) {
        base.Initialize(index);

        randomGen = new System.Random(seed);
    }

    public override int TotalMonsters() {
        return waveNumbers.Spider
            + waveNumbers.DustBunny
            + waveNumbers.SockWorm
            + waveNumbers.ComBat
            + waveNumbers.Chatterbox
            + waveNumbers.Tortoiseshell
            + waveNumbers.Jester
            + waveNumbers.Gool
            + waveNumbers.ToothFairy;
    }

    public override void Update(float deltaTime) {
        base.Update(deltaTime);

        // Nothing spawns before the delay or after the starting count is reached.
        if (timeSoFar >= startDelay && monstersSoFar < totalMonstersAtStart) {

            // Example: startDelay 5, spawntime 20 and timeSoFar 15 give time 0.5. A linear
            // fallback with 10 monsters then wants 5 spawned by now.
            float time = (timeSoFar - startDelay) / spawntime;
            int shouldBeSpawned = 0;

            if (spawnCurve == null) {
                shouldBeSpawned = Mathf.RoundToInt(Mathf.Clamp01(time) * totalMonstersAtStart);
                Debug.Log ("Spawn Curve is null, using default linear curve.");
            } else {
                float val = spawnCurve.Evaluate(time);
                shouldBeSpawned = Mathf.RoundToInt(val * totalMonstersAtStart);
            }

            // A large jump spawns several monsters in one update. A zero or negative difference
            // spawns none.
            int spawnAmt = shouldBeSpawned - monstersSoFar;

            for (int i = 0; i < spawnAmt; ++i) {
                SpawnAMonster();
            }
        }
    }

    /// <summary>
    /// Weights come from the counts still remaining, so types are drawn without replacement. With 3
    /// dust bunnies and 1 spider, a rand below 0.75 picks a dust bunny and anything from 0.75 to 1
    /// picks a spider.
    /// </summary>
    void SpawnAMonster() {
        float total = TotalMonsters();
        float spiderPercentage = waveNumbers.Spider / total;
        float dustBunnyPercentage = waveNumbers.DustBunny / total;
        float sockWormPercentage = waveNumbers.SockWorm / total;
        float combatPercentage = waveNumbers.ComBat / total ;
        float chatterboxPercentage = waveNumbers.Chatterbox / total;
        float tshellPercentage = waveNumbers.Tortoiseshell / total ;
        float jesterPercentage = waveNumbers.Jester / total ;
        float goolPercentage = waveNumbers.Gool / total;
        float toothfairyPercentage = waveNumbers.ToothFairy / total ;

        float rand = (float)(randomGen.NextDouble());

        GameObject monster = null;

        // Types are checked in this cumulative order, which differs from the order TotalMonsters
        // sums them in.
        if (rand < dustBunnyPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("DustBunny"), NightManager.instance.night.spawnBounds);
            waveNumbers.DustBunny--;
        } else if (rand < dustBunnyPercentage + spiderPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("Spider"), NightManager.instance.night.spawnBounds);
            waveNumbers.Spider--;
        } else if (rand < dustBunnyPercentage + spiderPercentage + sockWormPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("SockWorm"), NightManager.instance.night.spawnBounds);
            waveNumbers.SockWorm--;
        } else if (rand < dustBunnyPercentage + spiderPercentage + sockWormPercentage + combatPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("Combat"), NightManager.instance.night.spawnBounds);
            waveNumbers.ComBat--;
        } else if (rand < dustBunnyPercentage + spiderPercentage + sockWormPercentage + combatPercentage + chatterboxPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("Chatterbox"), NightManager.instance.night.spawnBounds);
            waveNumbers.Chatterbox--;
        } else if (rand < dustBunnyPercentage + spiderPercentage + sockWormPercentage + combatPercentage + chatterboxPercentage + tshellPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("Tortoiseshell"), NightManager.instance.night.spawnBounds);
            waveNumbers.Tortoiseshell--;
        } else if (rand < dustBunnyPercentage + spiderPercentage + sockWormPercentage + combatPercentage + chatterboxPercentage + tshellPercentage + jesterPercentage) {
            monster= Spawn(MonsterManager.instance.GetPrefab("Jester"), NightManager.instance.night.spawnBounds);
            waveNumbers.Jester--;
        } else if (rand < dustBunnyPercentage + spiderPercentage + sockWormPercentage + combatPercentage + chatterboxPercentage + tshellPercentage + jesterPercentage + goolPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("Gool"), NightManager.instance.night.spawnBounds);
            waveNumbers.Gool--;
        } else if (rand < dustBunnyPercentage + spiderPercentage + sockWormPercentage + combatPercentage + chatterboxPercentage + tshellPercentage + jesterPercentage + goolPercentage + toothfairyPercentage) {
            monster = Spawn(MonsterManager.instance.GetPrefab("Fairy"), NightManager.instance.night.spawnBounds);
            waveNumbers.ToothFairy -= 1;
        }else{
            monster = Spawn(MonsterManager.instance.GetPrefab("DustMonster"), NightManager.instance.night.spawnBounds);
            waveNumbers.ToothFairy -= 1;
        }

        MonsterHealth mHealth = monster.GetComponent<MonsterHealth>();

        // Example: index 3 with multiplier 1.2 gives 1.2^3 ≈ 1.73. Index 8 is capped at 5, giving
        // about 2.49.
        int exponent = Mathf.Min(index, NightManager.instance.night.maxHealthMultiplier);
        float multiplier = Mathf.Pow(NightManager.instance.night.healthMultiplierByWave, exponent);

        mHealth.SetMaxHealth(mHealth.maxHealth * multiplier);

        // This counter is what Update compares against the curve's target.
        monstersSoFar++;
    }
}

#endregion
#region Wave

[System.Serializable]
public class Wave {
    /// <summary>
    /// Seconds after Initialize before the wave begins spawning.
    /// </summary>
    public float startDelay = 5.0f;
    /// <summary>
    /// Restricts spawning to spawnBounds[0] and switches the grid to its first lines only.
    /// </summary>
    public bool onlyFirstSpawnBound = false;

    /// <summary>
    /// Runtime state, reset by Initialize.
    /// </summary>
    internal float timeSoFar = 0.0f;
    internal int totalMonstersAtStart = 0;
    internal int index = 0;

    public int boundsSeed;
    internal System.Random boundsRandom;

    /// <summary>
    /// The base wave counts as a single monster, which is the boss.
    /// </summary>
    public virtual int TotalMonsters() {
        return 1;
    }

    public virtual void Initialize(int index) {
        timeSoFar = 0.0f;
        totalMonstersAtStart = TotalMonsters();
        this.index = index;
        // Needs a GridManager in the scene; without one this lookup returns null and the next call
        // throws.
        GridManager gm = UnityEngine.Object.FindObjectOfType<GridManager>();

        if (onlyFirstSpawnBound) {
            gm.DisableLaterLines();
        }else {
            gm.EnableAllLines();
        }

        boundsRandom = new System.Random(boundsSeed);
    }

    /// <summary>
    /// Subclasses call this first, so their timing checks see the updated elapsed time.
    /// </summary>
    public virtual void Update(float deltaTime) {
        timeSoFar += deltaTime;
    }

    public virtual GameObject Spawn(GameObject monster, Bounds[] spawnBounds) {
        Bounds spawnBound;

        if (spawnBounds.Length == 0) {
            // Zero extents place the monster exactly at the origin.
            spawnBound = new Bounds(Vector3.zero, Vector3.zero);
            Debug.LogWarning("SpawnBounds not set for " + this.ToString() + " , using default spawn area.");
        } else if (onlyFirstSpawnBound) {
            spawnBound = spawnBounds[0];
        } else {
            // Next() is never negative, so the index stays in range: 7 with 3 areas gives area 1.
            int boundIndex = boundsRandom.Next() % spawnBounds.Length;
            spawnBound = spawnBounds[boundIndex];
        }

        // Picks a uniform point in the box. This uses UnityEngine.Random, which the wave seeds
        // don't control, so positions vary between runs.
        Vector3 position = spawnBound.center
            + Vector3.right * UnityEngine.Random.Range(-1f, 1f) * spawnBound.extents.x
            + Vector3.up * UnityEngine.Random.Range(-1f, 1f) * spawnBound.extents.y
            + Vector3.forward * UnityEngine.Random.Range(-1f, 1f) * spawnBound.extents.z;

        return UnityEngine.Object.Instantiate(monster, position, Quaternion.identity) as GameObject;
    }
}
#endregion
