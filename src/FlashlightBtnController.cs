/*
 * Binds the power-up button to the flashlight's cooldown in PowerUpInventory.
 */
using UnityEngine;

/// <summary>
/// Derived class of PowerUpBtnController.cs which configures the Flashlight power-up button 
/// (deactivates button click when cooldown is active, displays visual overlay during cooldown).
/// </summary>
public class FlashlightBtnController : PowerUpBtnController
{
    protected override bool IsOnCoolDown()
    {
        return !PowerUpInventory.CanUseFlashLight();
    }

    protected override float GetCooldownFraction()
    {
        // Elapsed share of the cooldown: with 3 of 10 seconds remaining this gives 0.7, so the
        // overlay grows as the cooldown runs out.
        return 1.0f - PowerUpInventory.Instance.flashLight.CooldownTimeRemaining / PowerUpInventory.Instance.flashLight.CooldownTime;
    }
}
