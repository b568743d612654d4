/*
 * Keeps a record of which tower type stands on each grid cell and at what upgrade level, in two
 * arrays sized Grid.sizeX by Grid.sizeZ. Only the first instance survives, and it lives across
 * scene loads. The tower handlers write into the arrays; the monster, wave, night and application
 * handlers have no body.
 */
using UnityEngine;

public class EventHandler : MonoBehaviour
{

    public static EventHandler instance;
    /// <summary>
    /// Indexed [x, z]; every cell starts as TowerType.Empty with level 0.
    /// </summary>
    protected TowerType[,] grid;
    protected int[,] upgradeGrid;

    #region Events

    private void Awake()
    {
        //Check Singleton
        if (instance == null)
        {
            instance = this;
            // Kept across scene loads so the record outlives a single level.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            // Returning here means a destroyed duplicate never sets up grids of its own.
            return;
        }

        //Initialize Grid
        grid = new TowerType[Grid.sizeX, Grid.sizeZ];
        // Sizes are read once here, so later changes to Grid.sizeX or sizeZ do not resize these
        // arrays.
        upgradeGrid = new int[Grid.sizeX, Grid.sizeZ];
        for (int i = 0; i < Grid.sizeX; i++)
            for (int j = 0; j < Grid.sizeZ; j++)
            {
                grid[i, j] = TowerType.Empty;
                upgradeGrid[i, j] = 0;
            }
    }

    /// <summary>
    /// Coordinates must lie inside the grid, or the array access throws IndexOutOfRangeException.
    /// </summary>
    private void OnTowerBuy(TowerType towerType, int gridX, int gridZ)
    {
        grid[gridX, gridZ] = towerType;
    }

    private void OnTowerUpgrade(TowerType towerType, int newLevel, int gridX, int gridZ)
    {
        upgradeGrid[gridX, gridZ] = newLevel;
    }

    /// <summary>
    /// Only the tower type is cleared; upgradeGrid keeps the last level written for that cell.
    /// </summary>
    private void OnTowerSell(TowerType towerType, int newLevel, int gridX, int gridZ)
    {
        grid[gridX, gridZ] = TowerType.Empty;
    }

    private void OnMonsterAppear(MonsterBase monster)
    {
    }

    private void OnMonsterKilled(MonsterBase killee, TowerBase killer)
    {
    }

    private void OnMonsterReachBed(MonsterBase monster)
    {
    }

    private void OnWaveComplete(int waveNumberDone)
    {
    }

    private void OnNightSuccess()
    {
    }

    private void OnNightFailure()
    {
    }

    private void OnLevelLoaded()
    {
    }

    private void OnApplicationPause()
    {
    }

    private void OnApplicationFocus()
    {
    }

    #endregion

    private void OnDrawGizmos()
    {
    }
}
