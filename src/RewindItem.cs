/*
 * Rewind store item costing 60; using it removes it from inventory.
 */
using UnityEngine;
public class RewindItem : StoreItem {
    public RewindItem(){
        cost = 60;
        name = "Rewind";
        isLocked = false;
    }
    public override void OnUse()
    {
        base.OnUse();
      
    }
}
