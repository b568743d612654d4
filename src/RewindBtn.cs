/*
 * Rewind power-up button: a click calls UseRewind when PowerUpInventory allows it, the same check
 * drives IsActive, and the count comes from the "Rewind" preference.
 */
using UnityEngine;

public class RewindBtn : PowerUpBtn {

    public override void Activate()
    {
        if (PowerUpInventory.Instance != null && PowerUpInventory.CanUseRewind())
            PowerUpInventory.UseRewind();
    }

    public override bool IsActive()
    {
        return PowerUpInventory.Instance != null && PowerUpInventory.CanUseRewind();
    }

    public override int GetCountText()
    {
        return PlayerPrefs.GetInt("Rewind");
    }
}
