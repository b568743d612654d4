/*
 * Fills up to five tower options from TowerManager's unlock list at Start and hides the unused
 * ones.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the controls of viewing and selecting between possible tower (scare tactic) options.
/// </summary>
public class TowerOptionsViewController : MonoBehaviour {

    private const int MaxOptions = 5;
    public TowerOption[] Options = new TowerOption[MaxOptions];

    void Awake()
    {

    }

    // Use this for initialization
    void Start () {
        TowerManager tm = FindObjectOfType<TowerManager>();
        Tower[] towers = tm.towerUnlocks;
        // Clamps to the list: with three unlocks, options 0-2 get towers and options 3-4 are
        // hidden.
        int amountOfTowers = MaxOptions;
        if (towers.Length < amountOfTowers)
        {
            amountOfTowers = towers.Length;
        }
        int count = 0;
        for (int i = 0; i < Options.Length; i++)
        {
            if (count < amountOfTowers)
            {
                Options[i].Init(towers[i]);
                count++;
            }
            // if more options than available
            else
            {
                Options[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetOptions(Tower[] towers)
    {
        // Expects towers and Options to each hold at least MaxOptions entries.
        for(int i =0;i < MaxOptions; i++)
        {
            Options[i].Init(towers[i]);
        }
    }
}
