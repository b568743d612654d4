/*
 * Freeze power-up button: a click calls UseFreeze when PowerUpInventory allows it, the same check
 * drives IsActive, and the count comes from the "Flash Freeze" preference.
 */
using UnityEngine;

public class FreezeBtn : PowerUpBtn 
{
    public override void Activate()
    {
        if (PowerUpInventory.Instance != null && PowerUpInventory.CanUseFreeze())
        {
            PowerUpInventory.UseFreeze();
        }
    }

    public override bool IsActive()
    {
        return PowerUpInventory.Instance != null && PowerUpInventory.CanUseFreeze();
    }
    public override int GetCountText()
    {
        return PlayerPrefs.GetInt("Flash Freeze");
    }
}
