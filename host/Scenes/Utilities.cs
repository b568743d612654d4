// Scenes of their own for the helpers no build-list scene holds: "AdditiveLoad" adds the scene
// "AdditivePart" on waking; "DEVMODE" and "ScreenShot" each hold that developer tool (DEVMODE with a
// "DEV MODE" label). Every night holds the debug LightNuke (Fire2: right mouse button or left Alt).
using UnityEngine;

namespace Host
{
	public static class UtilityScenes
	{
		[Scene("AdditiveLoad", "AdditivePart")]
		static void Additive(string sceneName)
		{
			GameObject go = Kit.Obj(sceneName);
			go.Add<TextMesh>().text = sceneName;
			if (sceneName == "AdditiveLoad")
			{
				Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
				go.Add<AdditiveLoadLevelOnStart>().LevelToLoad = "AdditivePart";
			}
		}

		[Scene("DEVMODE", "ScreenShot")]
		static void Tool(string sceneName)
		{
			GameObject go = Kit.Obj(sceneName);
			if (sceneName == "ScreenShot") go.Add<ScreenShot>();
			else go.Add<DEVMODE>().gameObject.Add<TextMesh>().text = "DEV MODE";
		}

		[NightPart]
		static void LightNuke(NightScene night)
		{
			Kit.Obj("LightNuke").Add<LightNuke>();
		}
	}
}
