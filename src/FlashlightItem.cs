/*
 * Flashlight store item costing 90; using it removes it from inventory.
 */
using UnityEngine;
public class FlashlightItem : StoreItem
{
    public FlashlightItem()
    {
        cost = 90;
        name = "Flashlight";
        isLocked = false;
    }
    public override void OnUse()
    {
        base.OnUse();
       
    }
}
