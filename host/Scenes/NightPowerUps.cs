// The power-ups in every night scene: the uGUI power-up panel on the main canvas (two slot buttons
// for the power-ups in PowerUpInventory's slots, a button for each power-up with its count text and
// cooldown image, and the flash images of the three effects), and the UIElement power-up buttons
// with their CostText in front of the UI Camera.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class NightPowerUps
	{
		[NightPart(60)]
		static void Build(NightScene night)
		{
			GameObject panel = Kit.Obj("PowerUps", night.mainCanvas.transform);
			PowerUpsViewController powerUps = panel.Add<PowerUpsViewController>();
			powerUps.slotOne = Slot(powerUps, "Slot 1");
			powerUps.slotTwo = Slot(powerUps, "Slot 2");

			Button<FlashlightBtnController>(panel.transform, "Flashlight", "Flashlight", powerUps.OnFlashLightBtnPressed);
			Button<FreezeBtnController>(panel.transform, "Freeze", "Flash Freeze", powerUps.OnFreezeBtnPressed);
			Button<RewindBtnController>(panel.transform, "Rewind", "Rewind", powerUps.OnRewindBtnPressed);

			powerUps.flparticle = Flash(panel.transform, "Flashlight").gameObject.Add<FlashlightParticle>();
			powerUps.flparticle.image = powerUps.flparticle.GetComponent<Image>();
			powerUps.fparticle = Flash(panel.transform, "Freeze").gameObject.Add<FreezeParticle>();
			powerUps.fparticle.image = powerUps.fparticle.GetComponent<Image>();
			Image rewind = Flash(panel.transform, "Rewind");
			rewind.enabled = false;
			powerUps.rparticle = rewind.gameObject.Add<RewindParticle>();
			powerUps.rparticle.image = rewind;

			UIButton<FlashlightBtn>(night, "FlashlightBtn", "Flashlight", 0.35f);
			UIButton<FreezeBtn>(night, "FreezeBtn", "Freeze", 0.5f);
			UIButton<RewindBtn>(night, "RewindBtn", "Rewind", 0.65f);
		}

		static PowerUpSlotViewController Slot(PowerUpsViewController powerUps, string name)
		{
			Button button = Kit.Button(powerUps.transform, name, null, null);
			PowerUpSlotViewController slot = button.gameObject.Add<PowerUpSlotViewController>();
			slot.ButtonComp = button;
			slot.CountText = Kit.Text(button.transform, "Count");
			slot.CoolDownImage = Kit.Image(button.transform, name + " Cooldown");
			button.onClick.AddListener(() => powerUps.OnPowerUpBtnPressed(slot));
			return slot;
		}

		static void Button<T>(Transform parent, string name, string prefID, System.Action<PowerUpBtnController> pressed) where T : PowerUpBtnController
		{
			Button button = Kit.Button(parent, name + " Button", null, null);
			button.image.sprite = Kit.Sprite(name);
			T controller = button.gameObject.Add<T>();
			controller.PlayerPrefID = prefID;
			controller.ButtonComp = button;
			controller.CountText = Kit.Text(button.transform, "Count");
			controller.CoolDownImage = Kit.Image(button.transform, name + " Cooldown", Kit.Sprite(name + " Cooldown"));
			button.onClick.AddListener(() => pressed(controller));
		}

		/// <summary>A full-screen flash image, transparent until its effect plays.</summary>
		static Image Flash(Transform parent, string name)
		{
			Image image = Kit.Image(parent, name + " Flash", Kit.Sprite(name + " Flash"));
			image.color = new Color(1f, 1f, 1f, 0f);
			return image;
		}

		static void UIButton<T>(NightScene night, string name, string icon, float y) where T : PowerUpBtn
		{
			T button = night.PlaceUI<T>(name, new Vector2(0.94f, y), new Vector2(0.08f, 0.12f));
			button.icon = Kit.Texture(icon);
			Kit.Obj("CostText", new Vector3(0f, -0.1f, 0f), button.transform).Add<TextMesh>();
		}
	}
}
