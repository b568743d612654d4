/*
 * Each skateboard reports a click, identified by boardID, to a shared tracker object found by
 * name. On Awake it disables itself if the tracker already lists its board as touched. boardID
 * must lie in the tracker's range.
 */
using UnityEngine;

public class SkateboardTouched : MonoBehaviour
{
    public int boardID;
    ThatsAlotOfSkateboardAchievementTracker tracker;

    void Awake()
    {
        var trackerObject = GameObject.Find( "ThatsAlotOfSkateboardTracker" );
        tracker = trackerObject == null ? null : trackerObject.GetComponent<ThatsAlotOfSkateboardAchievementTracker>();
        if (tracker == null)
        {
            return;
        }

        if (tracker.HasBeenTouched(boardID))
        {
            enabled = false;
        }
    }

    void OnMouseDown()
    {
        if (tracker == null)
        {
            return;
        }

        tracker.BoardWasTouched( boardID );
        Debug.Log( "Board Touched: " + boardID );
        enabled = false;
    }
}
