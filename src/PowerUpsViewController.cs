/*
 * Receives power-up button presses and passes them to PowerUpInventory. The dedicated buttons use
 * a named power-up and then refresh their own count. Slot buttons look up whatever power-up sits
 * in slot 0 or 1, start the matching particle effect and use it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles event handling for the power-up buttons functionalities.
/// </summary>
public class PowerUpsViewController : MonoBehaviour
{

    public PowerUpSlotViewController slotOne;
    public PowerUpSlotViewController slotTwo;
    public FreezeParticle fparticle;
    public FlashlightParticle flparticle;
    public RewindParticle rparticle;
    // Use this for initialization
    void Start()
	{
		// The tutorial scene hides both slots and never initializes them.
		if(Application.loadedLevelName == "BedroomTutorial")
		{
			slotOne.gameObject.SetActive(false);
			slotTwo.gameObject.SetActive(false);
		}
		else
		{
	        Initialize();
		}
    }

    public void Initialize()
    {
        slotOne.Initialize(0);
        slotTwo.Initialize(1);
    }

    public void OnFlashLightBtnPressed(PowerUpBtnController btnControl)
    {
        PowerUpInventory.UseFlashLight();
        // Recounts after use, so the label and interactable state reflect the stored count that
        // use changed.
        btnControl.CountCheck();
    }

    public void OnRewindBtnPressed(PowerUpBtnController btnControl)
    {
        PowerUpInventory.UseRewind();
        btnControl.CountCheck();
    }

    public void OnFreezeBtnPressed(PowerUpBtnController btnControl)
    {
        PowerUpInventory.UseFreeze();
        btnControl.CountCheck();
    }

    public void OnPowerUpBtnPressed(PowerUpSlotViewController controller)
    { 
        // Matching is on exact runtime types, so at most one particle effect starts, and it starts
        // before the power-up is used.
        if (PowerUpInventory.Instance.GetSlot(controller.SlotIndex).GetType() == typeof(Freeze))
        {
            fparticle.StartUp();
        }
        if (PowerUpInventory.Instance.GetSlot(controller.SlotIndex).GetType() == typeof(Flashlight))
        {
            flparticle.StartUp();
        }
        if (PowerUpInventory.Instance.GetSlot(controller.SlotIndex).GetType() == typeof(Rewind))
        {
            rparticle.StartUp();
        }
        PowerUpInventory.UsePowerUp(controller.SlotIndex);
    }
}
