/*
 * A tower that never targets or attacks; when destroyed it re-tags the nearest Outlet object as
 * Outlet.
 */
using UnityEngine;

public class NightLight : TowerBase
{

    public override GameObject DetectTargetMonster()
    {
        return null;
    }
    public override void AttackMonster(GameObject monster)
    {
    }

    private void OnDestroy()
    {
        GameObject closest = null;
        // Starting at infinity lets the first outlet win; with no outlets nothing is re-tagged.
        float distance = Mathf.Infinity;
        foreach (Outlet go in FindObjectsOfType<Outlet>())
        {
            float curDistance = Vector3.Distance(transform.position, go.transform.position);
            if (curDistance < distance)
            {
                closest = go.gameObject;
                distance = curDistance;
            }
        }
        if (closest != null)
        {
            closest.tag = "Outlet";
        }
    }
}
