/*
 * Records which of seven skateboards have been clicked in a bool array that survives scene loads.
 * Once every entry is true it awards ThatsAlotOfSkateboard and destroys itself. Ids must be 0 to
 * 6; any other id throws IndexOutOfRangeException.
 */
using UnityEngine;

public class ThatsAlotOfSkateboardAchievementTracker : MonoBehaviour
{
    public static readonly int totalSkateboardsInGame = 7;
    private bool[] boards;

    void Awake()
    {
        boards = new bool[totalSkateboardsInGame];
        DontDestroyOnLoad( gameObject );
    }

    public void BoardWasTouched(int id)
    {
        boards[id] = true;
        foreach (var touched in boards)
        {
            if (!touched)
            {
                return;
            }
        }

        AchievementsManager.Award( AchievementsManager.ThatsAlotOfSkateboard );
        Destroy( gameObject );
        return;
    }

    public bool HasBeenTouched(int id)
    {
        return boards[id];
    }
}
