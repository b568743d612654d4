// The night's in-night controls, both generations: the main canvas's control panel (pause,
// fast-forward and settings buttons) and the room UI's pause menu, the UIElement buttons in front
// of the UI Camera (pause, gear, fast-forward and the menu buttons the gear shows), and the
// FastForward picture in the lower left corner.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Controls
	{
		[NightPart(10)]
		static void Build(NightScene night)
		{
			ControlPanelViewController panel = night.controlPanel;
			RoomUIViewController room = night.roomUI;
			Transform c = Kit.Obj("ControlPanel", night.mainCanvas.transform).transform;
			panel.PlayBtnImage = Kit.Button(c, "Pause", null, b => panel.OnPauseBtnPressed(b)).image;
			panel.PlayBtnImage.sprite = Kit.Sprite("Pause");
			panel.PlaySprite = Kit.Sprite("Play");
			panel.FastForwardBtnImage = Kit.Button(c, "FastForward", null, b => panel.OnFastForwardBtnPressed(b)).image;
			panel.FastForwardBtnImage.sprite = Kit.Sprite("FastForward");
			panel.FastForwardSprite = Kit.Sprite("Normal Speed");
			// The settings button also opens the pause menu when it pauses, and closes it when it
			// unpauses (nothing else calls ShowPauseMenu).
			panel.SettingsBtnImage = Kit.Button(c, "Settings", null, b => { panel.OnSettingsBtnPressed(b); if (ControlPanelViewController.Paused) room.ShowPauseMenu(); else room.HidePauseMenu(); }).image;
			panel.SettingsBtnImage.sprite = Kit.Sprite("Settings");
			panel.AltSettingBtn = Kit.Sprite("Settings Pressed");

			room.PauseMenu = Kit.Obj("PauseMenu", night.mainCanvas.transform);
			Transform m = room.PauseMenu.transform;
			Kit.Button(m, "Resume", "Resume", b => { room.ResumeBtnPressed(); room.HidePauseMenu(); });
			Kit.Button(m, "Restart", "Restart", b => { room.RestartMenuBtnPressed(); room.HidePauseMenu(); });
			Kit.Button(m, "Main Menu", "Main Menu", b => { room.MainMenuBtnPressed(); room.HidePauseMenu(); });
			Kit.Button(m, "Options", "Options", b => room.OptionsBtnPressed());
			Kit.Button(m, "Store", "Store", b => { room.OnStoreBtnPressed(); room.HidePauseMenu(); });
			Kit.Button(m, "Level Select", "Level Select", b => { room.OnLevelSelectBtnPressed(); room.HidePauseMenu(); });
			room.PauseMenu.SetActive(false);

			PauseButton pause = night.PlaceUI<PauseButton>("PauseButton", new Vector2(0.05f, 0.08f), new Vector2(0.06f, 0.1f));
			pause.pauseIcon = Kit.Texture("Pause");
			pause.playIcon = Kit.Texture("Play");
			FastForwardButton fast = night.PlaceUI<FastForwardButton>("FastForwardButton", new Vector2(0.13f, 0.08f), new Vector2(0.06f, 0.1f));
			fast.fastForwardIcon = Kit.Texture("FastForward");
			fast.playIcon = Kit.Texture("Play");
			GearButton gear = night.PlaceUI<GearButton>("GearButton", new Vector2(0.95f, 0.08f), new Vector2(0.06f, 0.1f));
			gear.gearIcon = Kit.Texture("Gear");
			gear.gearIconPressed = Kit.Texture("Gear Pressed");

			// Hidden until the gear shows them; each sizes itself to maxSize from a unit quad.
			GUISkin skin = Kit.Skin("Menu Buttons");
			skin.button.active.background = Kit.Texture("Menu Button");
			MenuOption[] options = { MenuOption.Resume, MenuOption.Restart, MenuOption.Options, MenuOption.Menu, MenuOption.Continue };
			for (int i = 0; i < options.Length; i++)
			{
				MenuButton button = night.PlaceUI<MenuButton>(options[i].ToString(), new Vector2(0.5f, 0.3f + 0.12f * i), new Vector2(0.25f, 0.1f));
				button.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
				button.option = options[i];
				button.terrrorSkin = skin;
				button.displayAtStart = false;
			}

			GameObject picture = Kit.Obj("FastForward");
			GUITexture texture = picture.Add<GUITexture>();
			texture.pixelInset = new Rect(0f, 0f, 100f, 100f);
			FastForward ff = picture.Add<FastForward>();
			ff.play = Kit.Texture("Play");
			ff.fastForward = Kit.Texture("FastForward");
			ff.fasterForward = Kit.Texture("FasterForward");
		}
	}
}
