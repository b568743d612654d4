// "IMGUIMenu" (not in the build list): the older IMGUI main menu (Menu) with its options box
// (OptionsManagerOld), the menu picture and its glow as GUITextures, the music, and the main
// camera with the FMOD emitter and the InputManager that feeds UniversalInput.
using UnityEngine;

namespace Host
{
	public static class IMGUIMenuScene
	{
		[Scene("IMGUIMenu")]
		static void Build(string sceneName)
		{
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f).gameObject.Add<InputManager>();
			Kit.Audio(Kit.Obj("Music"), "Menu Music", 120f);
			Kit.Obj("OptionsManagerOld").Add<OptionsManagerOld>().skin = Kit.Skin("Options");

			GameObject go = Kit.Obj("Menu");
			Kit.Audio(go, "Click", 0.2f);
			Menu menu = go.Add<Menu>();
			menu.MainMenu = Picture("MainMenu");
			menu.MainMenuGlow = Picture("MainMenuGlow");
			menu.creepyTexture = Kit.Texture("MainMenuCreepy");
			menu.terrorskin = Kit.Skin("Terror");
			menu.titleFont = Kit.Font("Title");
		}

		static GUITexture Picture(string name)
		{
			GUITexture picture = Kit.Obj(name).Add<GUITexture>();
			picture.texture = Kit.Texture(name);
			picture.pixelInset = new Rect(-64, -64, 128, 128);
			return picture;
		}
	}
}
