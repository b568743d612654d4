/*
 * Binds the power-up button to the rewind's cooldown in PowerUpInventory.
 */
using UnityEngine;
/// <summary>
/// Derived class of PowerUpBtnController which configures the Rewind time power-up button 
/// (deactivates button click when cooldown is active, displays visual overlay during cooldown).
/// </summary>
public class RewindBtnController : PowerUpBtnController
{
    protected override bool IsOnCoolDown()
    {
        return !PowerUpInventory.CanUseRewind();
    }

    protected override float GetCooldownFraction()
    {
        // Same elapsed-share formula as the other buttons; with 5 of 10 seconds remaining, the
        // overlay is half full.
        return 1.0f - PowerUpInventory.Instance.rewind.CooldownTimeRemaining / PowerUpInventory.Instance.rewind.CooldownTime;
    }
}
