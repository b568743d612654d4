/*
 * Flash Freeze store item costing 30; using it removes it from the shared inventory.
 */
using UnityEngine;
public class FlashFreezeItem : StoreItem
{
    public FlashFreezeItem()
    {
        cost = 30;
        name = "Flash Freeze";
        isLocked = false;
    }
    public override void OnUse()
    {
        base.OnUse();
        
    }
}
