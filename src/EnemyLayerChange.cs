/*
 * When an object on layer 10 enters this trigger, moves that object, its children and its
 * grandchildren to layer 0. Deeper descendants keep their layer, and objects on any other layer
 * are left alone.
 */
using UnityEngine;

public class EnemyLayerChange : MonoBehaviour
{
    
    void Start()
    {
    
    }

    void Update()
    {
    
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == 10)
        {
            collider.gameObject.layer = 0;
            for (int i = 0; i < collider.transform.childCount; i++)
            {
                collider.transform.GetChild(i).gameObject.layer = 0;
                for (int j = 0; j < collider.transform.GetChild(i).transform.childCount; j++)
                {
                    collider.transform.GetChild(i).transform.GetChild(j).gameObject.layer = 0;
                }
            }
        }
    }

}
