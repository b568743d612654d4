// Scene 1, "Credits": the rising credits (a TextMesh fed from a placeholder text) and the main menu
// button; "ScrollCredits" holds the older rising credits alone. Scene 5, "Intro": the cross-faded
// opening pictures. Scenes of their own: "IntroCutscene" (its frames on a UI element of the UI
// Camera; "IntroCutscene (no frames)" has none) and "Conclusion".
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class CutsceneScenes
	{
		[Scene("Credits", "ScrollCredits")]
		static void Credits(string sceneName)
		{
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
			TextAsset text = new TextAsset("Credits\nMade by the team\nThank you for playing") { name = "Credits" };
			GameObject roll = Kit.Obj("Credits Text", new Vector3(0, -5, 0));
			roll.Add<TextMesh>();
			if (sceneName == "ScrollCredits")
			{
				ScrollCredits old = roll.Add<ScrollCredits>();
				old.creditsText = text;
				old.terrorSkin = Kit.Skin("Terror");
				return;
			}
			ScrollCreditsEdit scroll = roll.Add<ScrollCreditsEdit>();
			scroll.creditsText = text;
			scroll.terrorSkin = Kit.Skin("Terror");

			Canvas canvas = Kit.Canvas("Credits Canvas");
			CreditsUI ui = canvas.gameObject.Add<CreditsUI>();
			ui.mainMenuButton = Kit.Button(canvas.transform, "Main Menu", "Main Menu", b => { ui.mainMenuButtonPressed(b); scroll.ReturnToMenu(); });
			ui.mainMenuText = ui.mainMenuButton.GetComponentInChildren<Text>();
		}

		[Scene("Intro")]
		static void Intro(string sceneName)
		{
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
			Intro intro = Kit.Obj("Intro").Add<Intro>();
			intro.cutScenes = new Texture[] { Kit.Texture("Cut 1"), Kit.Texture("Cut 2"), Kit.Texture("Cut 3"), Kit.Texture("Cut 4") };
			intro.fadeSpeed = 0.5f;
			intro.cutPrefab = Kit.Prefab("Cut", go => go.Add<GUITexture>());
		}

		[Scene("IntroCutscene", "IntroCutscene (no frames)")]
		static void IntroCutscene(string sceneName)
		{
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
			Camera ui = Kit.Obj("UI Camera", new Vector3(0, 0, -100)).Add<Camera>();
			ui.orthographic = true;
			ui.orthographicSize = 1f;
			IntroCutscene cutscene = Kit.Obj("IntroCutscene").Add<IntroCutscene>();
			if (sceneName == "IntroCutscene")
				cutscene.frames = new Texture[] { Kit.Texture("Frame 1"), Kit.Texture("Frame 2"), Kit.Texture("Frame 3") };
			cutscene.framePrefab = Kit.Prefab("Cutscene Frame", go => { go.Add<UIElement>(); go.Add<Renderer>(); });
		}

		[Scene("Conclusion")]
		static void Conclusion(string sceneName)
		{
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
			GameObject picture = Kit.Obj("conclusion");
			picture.Add<GUITexture>().texture = Kit.Texture("Conclusion");
			picture.Add<Conclusion>();
		}
	}
}
