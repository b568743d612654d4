// The tutorial's part of the night scenes. BedroomTutorial: Casey's Tutorial in front of the UI
// Camera (its messages, TextMesh, highlighter, arrow and second highlighter material, and a
// "TowerUnlockDummy" child: a TowerUnlock with no toy, which holds the night until the messages run
// out), and the PlacementAttention mark on the floor. BedroomNight1: the TowerUnlock card of the
// Penguin ("Tower" and "Text" children), which hides MainCanvas until a tap.
using UnityEngine;

namespace Host
{
	public static class TutorialNight
	{
		// Scene content: picking and placing two soldiers, then a tap starts the night.
		static readonly string[] messages =
		{
			"Tap the soldier\nto pick it up.",
			"Drag it onto\nthe floor.",
			"Pick another\nsoldier.",
			"Place it near\nthe path.",
			"Monsters drop coins.\nTap to start\nthe night."
		};

		[NightPart(20)]
		static void Build(NightScene night)
		{
			if (night.name == "BedroomTutorial") BuildTutorial(night);
			if (night.name == "BedroomNight1") BuildUnlock(night, "Penguin");
		}

		static void BuildTutorial(NightScene night)
		{
			GameObject go = Kit.Obj("Tutorial", new Vector3(0.53f, 0.44f, 0.5f), night.uiCamera);
			Tutorial tutorial = go.Add<Tutorial>();
			tutorial.tutorialMessages = messages;
			tutorial.tutorialText = Kit.Obj("Text", go.transform).Add<TextMesh>();
			Kit.Obj("TowerUnlockDummy", go.transform).Add<TowerUnlock>();

			tutorial.highlighter = Picture("Highlighter", new Vector3(0f, 0f, 1f), night.uiCamera);
			tutorial.highlighterMat2 = Kit.Material("Highlighter 2");
			tutorial.highlighterMat2.mainTexture = Kit.Texture("Highlighter 2");
			// Under the soldier's icon in the top row.
			tutorial.arrow = Picture("Arrow", new Vector3(-1f, 0.72f, 0.9f), night.uiCamera);

			// On the floor beside the path, where the first soldier goes.
			Picture("PlacementAttention", new Vector3(4f, 0.01f, 3f), null).Add<PlacementAttention>();
		}

		static GameObject Picture(string name, Vector3 position, Transform parent)
		{
			GameObject go = Kit.Obj(name, position, parent);
			Material material = Kit.Material(name);
			material.mainTexture = Kit.Texture(name);
			go.Add<Renderer>().sharedMaterial = material;
			return go;
		}

		static void BuildUnlock(NightScene night, string key)
		{
			GameObject card = Kit.Obj("TowerUnlock");
			card.Add<TowerUnlock>().tower = Toys.Prefab(key).GetComponent<TowerBase>();
			Kit.Obj("Tower", new Vector3(-0.9f, -0.2f, 1f), card.transform);
			Kit.Obj("Text", new Vector3(0.3f, 0f, 1f), card.transform).Add<GUIText>();
		}
	}
}
