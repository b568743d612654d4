/*
 * Sends an OnReachBed message to any collider tagged Monster that enters this trigger; by default
 * SendMessage expects a receiver.
 */
using UnityEngine;

public class DestroyMonstersOnTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Monster")
        {
            col.SendMessage("OnReachBed");
        }
    }
}
