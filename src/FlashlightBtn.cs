/*
 * Flashlight power-up button: a click calls UseFlashLight when PowerUpInventory allows it, the
 * same check drives IsActive, and the count comes from the "Flashlight" preference.
 */
using UnityEngine;

public class FlashlightBtn : PowerUpBtn
{

	

    public override void Activate()
    {
        if(PowerUpInventory.Instance != null && PowerUpInventory.CanUseFlashLight())
        {
            PowerUpInventory.UseFlashLight();
        }
    }

    public override bool IsActive()
    {
        return PowerUpInventory.Instance != null && PowerUpInventory.CanUseFlashLight();
    }
    public override int GetCountText()
    {
        return PlayerPrefs.GetInt("Flashlight");
    }
}
