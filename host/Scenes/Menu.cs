// Scene 0, "Menu": the uGUI main menu (MenuNew) with its buttons, the Facebook and Twitter buttons,
// the music, and the objects that live across scenes.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class MenuScene
	{
		[Scene("Menu")]
		static void Build(string sceneName)
		{
			// Persistent.Build runs every time this scene is built.
			Persistent.Build();
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
			Kit.Audio(Kit.Obj("Music"), "Menu Music", 120f);

			Canvas canvas = Kit.Canvas("Menu Canvas");
			Transform c = canvas.transform;
			MenuNew menu = canvas.gameObject.Add<MenuNew>();
			menu.myCanvas = canvas;
			// The Play button gets an empty label, so it has a Text child for the next line to
			// take.
			menu.playButton = Kit.Button(c, "Play", "", b => menu.PlayGame(b));
			menu.Play = menu.playButton.GetComponentInChildren<Text>();
			menu.levelSelectButton = Kit.Button(c, "Level Select", "Level Select", b => menu.LevelSelect(b));
			menu.storeButton = Kit.Button(c, "Store", "Store", b => menu.Store(b));
			menu.creditsButton = Kit.Button(c, "Credits", "Credits", b => menu.Credits(b));
			menu.optionsButton = Kit.Button(c, "Options", "Options", b => menu.Options(b));

			FacebookAndTwitterNew social = canvas.gameObject.Add<FacebookAndTwitterNew>();
			// The same two buttons are stored on both the menu and the social script, so both
			// refer to one object each.
			menu.facebookButton = social.FBIcon = Kit.Button(c, "Facebook", null, b => social.facebookPressed(b));
			menu.twitterButton = social.TwitterIcon = Kit.Button(c, "Twitter", null, b => social.twitterPressed(b));

			menu.midnightLabel = Kit.Text(c, "Title");
			// The title text gets its own CanvasGroup.
			menu.midnightLabel.gameObject.Add<CanvasGroup>();
			menu.vNumber = Kit.Text(c, "Version");

			// A GameCenter component on an object of its own.
			Kit.Obj("GameCenter").Add<GameCenter>();
		}
	}
}
