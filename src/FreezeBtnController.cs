/*
 * Binds the power-up button to the freeze's cooldown in PowerUpInventory.
 */
using UnityEngine;
/// <summary>
/// Derived class of PowerUpBtnController which configures the Freeze Monsters power-up button 
/// (deactivates button click when cooldown is active, displays visual overlay during cooldown).
/// </summary>

public class FreezeBtnController : PowerUpBtnController
{
    protected override bool IsOnCoolDown()
    {
        return !PowerUpInventory.CanUseFreeze();
    }

    protected override float GetCooldownFraction()
    {
        // One minus the remaining share: with 8 of 10 seconds remaining, the overlay is 0.2 full.
        return 1.0f - PowerUpInventory.Instance.freeze.CooldownTimeRemaining / PowerUpInventory.Instance.freeze.CooldownTime;
    }
}
