/*
 * A single tracker, kept across scene loads, counts enemy kills and towers built by type during a
 * level and checks achievement conditions against them. Game code reports events through
 * EnemyOfTypeKilled and TowerOfTypeBuilt, brackets each wave with PreWaveReset and PostWaveCheck,
 * and calls LevelEndCheck when the level ends. Each scene load and each LevelEndCheck replace the
 * count dictionaries, clear the placed tower lists and reset the wave state. Only the types listed
 * in EnemyDictionary and TowerDictionary are counted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Dictionary to track enemy kills during a round
/// </summary>
public class EnemyDictionary : ClassCountDictionary
{
    /// <summary>
    /// Seeds a zero count for each enemy type, so indexing by these types never throws and unlisted
    /// types can be skipped with ContainsKey.
    /// </summary>
    public EnemyDictionary()
        : base()
    {
        Add( typeof( Chatterbox ), 0 );
        Add( typeof( ComBat ), 0 );
        Add( typeof( DustBunny ), 0 );
        Add( typeof( Fairy ), 0 );
        Add( typeof( Gool ), 0 );
        Add( typeof( HaiGaiz ), 0 );
        Add( typeof( Jester ), 0 );
        Add( typeof( SockWorm ), 0 );
        Add( typeof( Spider ), 0 );
        Add( typeof( Tortoiseshell ), 0 );
    }
}
public class LevelAchievementTracker : MonoBehaviour
{
    public static LevelAchievementTracker Instance;

    private EnemyDictionary killCounts = new EnemyDictionary();
    private TowerDictionary towerBuildCounts = new TowerDictionary();

    private List<Unicorn> placedUnicorns = new List<Unicorn>();
    private List<TowerBase> placedTowers = new List<TowerBase>();
    private int wavesSinceLastTowerPlaced = 0;
    private float waveStartTime = 0;

    /// <summary>
    /// Keeps the first instance; any later copy, for example from reloading the scene that holds
    /// it, destroys its own object before registering.
    /// </summary>
    void Awake()
    {
        if (Instance != null)
        {
            Destroy( gameObject );
            return;
        }
        Instance = this;
        DontDestroyOnLoad( gameObject );
    }

    void Start()
    {

    }

    void Update()
    {

    }

    // Called by unity any time a scene is loaded
    void OnLevelWasLoaded(int level)
    {
        Reset();
        LevelStartSetup();
    }

    /// <summary>
    /// A convenience method because the initial level setup never gets to Reset.
    /// Shouldn't be called by other classes.
    /// </summary>
    public void LevelStartSetup()
    {
        waveStartTime = Time.time;
    }

    /// <summary>
    /// Clears all level information.
    /// </summary>
    void Reset()
    {
        // Replacing the dictionaries rather than zeroing them restores every listed type to a
        // count of zero.
        killCounts = new EnemyDictionary();
        towerBuildCounts = new TowerDictionary();
        placedUnicorns.Clear();
        placedTowers.Clear();
        wavesSinceLastTowerPlaced = 0;
        waveStartTime = 0.0f;
    }

    /// <summary>
    /// Checks to see if any achievements were earned at the end of the level.
    /// </summary>
    public void LevelEndCheck()
    {
        // Requires an object named AnxietyCounter with that component in the scene; otherwise this
        // line throws a NullReferenceException.
        var currentAnxiety = GameObject.Find( "AnxietyCounter" ).GetComponent<AnxietyCounter>().anxiety;
        // Close One Kid: End a level with a total Anxiety meter of 9 or less
        if (currentAnxiety <= 9)
        {
            AchievementsManager.Award( AchievementsManager.CloseOneKid );
        }

        // Bankroll: Finish a single level with at least 50 coins remaining after being paid.
        if (CapManager.caps >= 50)
        {
            AchievementsManager.Award( AchievementsManager.Bankroll );
        }

        // Toy Blocks: Over the course of a level, construct more toy blocks than all other structures combined
        var numBuilt = towerBuildCounts.ValueTotal();
        var numBlocks = towerBuildCounts[typeof( Blocks )];
        // Example: 5 blocks out of 8 builds gives 5 > 3 and awards; 4 out of 8 gives 4 > 4, which
        // is false.
        if (numBlocks > (numBuilt - numBlocks))
        {
            AchievementsManager.Award( AchievementsManager.ToyBlocks );
        }

        // Saving Private Ryan: Equip exactly half the structures with a soldier upgrade over the course of a level
        var numSoldiers = towerBuildCounts[typeof( Soldier )];
        // Example: 3 soldiers out of 6 builds gives 6 - 3 == 3 and awards. A level with nothing
        // built also passes, since 0 - 0 == 0.
        if (numBuilt - numSoldiers == numSoldiers)
        {
            AchievementsManager.Award( AchievementsManager.SavingPrivateRyan );
        }

        

        // Slight Danger: Complete a level without building more than 8 structures
        if (towerBuildCounts.ValueTotal() <= 8)
        {
            AchievementsManager.Award( AchievementsManager.SlightDanger );
        }

        // Corn: Place a series of micros in a straight line with no setback
        if (placedTowers.Count > 0)
        {
            if (TowersPlacedAreInSameRow() || TowersPlacedAreInSameColumn())
            {
                AchievementsManager.Award( AchievementsManager.Corn );
            }
        }

        // Clears the counts so a following level starts from zero even without a scene load.
        Reset();
    }


    /// <summary>
    /// Called before a wave starts
    /// </summary>
    public void PreWaveReset()
    {
        // Time.time is scaled time since startup, so fast-forward shortens the real time needed
        // for LikeHerdingCats.
        waveStartTime = Time.time;
    }


    /// <summary>
    /// Called after a wave ends
    /// </summary>
    public void PostWaveCheck()
    {
        // TowerOfTypeBuilt sets this back to zero, so it counts the waves finished since the last
        // tower was built.
        wavesSinceLastTowerPlaced++;

        // Preparation is Key
        if (wavesSinceLastTowerPlaced > 2)
        {
            AchievementsManager.Award( AchievementsManager.PreparationIsKey );
        }

        // Yuka Trophy: Successfully defend your home without killing a single dust bunny
        if (killCounts[typeof(DustBunny)] == 0)
        {
            AchievementsManager.Award( AchievementsManager.YukaTrophy );
        }

        // Like Herding Cats: Defend your home for 5 consecutive minutes
        if (Time.time - waveStartTime >= 300.0f)
        {
            AchievementsManager.Award( AchievementsManager.LikeHerdingCats );
        }
    }


    /// <summary>
    /// Types outside EnemyDictionary's list are ignored rather than added.
    /// </summary>
    public void EnemyOfTypeKilled(Type t)
    {
        if (killCounts.ContainsKey( t ))
        {
            killCounts[t]++;
        }
    }

    /// <summary>
    /// Every tower goes into placedTowers and resets the wave counter, but only types listed in
    /// TowerDictionary add to the build counts used by ValueTotal.
    /// </summary>
    public void TowerOfTypeBuilt( TowerBase tower )
    {
        // Unicorn Army
        if (tower.GetType() == typeof( Unicorn ))
        {
            placedUnicorns.Add( tower as Unicorn );
            if (placedUnicorns.Count >= (Unicorn.maxPairs * 2))
            {
                
            }
        }

        // Register the placement of the tower
        placedTowers.Add( tower );

        wavesSinceLastTowerPlaced = 0;
        if (towerBuildCounts.ContainsKey( tower.GetType() ))
        {
            towerBuildCounts[tower.GetType()]++;
        }
    }

    bool TowersPlacedAreInSameRow()
    {
        return false;
    }

    bool TowersPlacedAreInSameColumn()
    {
        return false;
    }
}
