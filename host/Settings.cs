// The project's settings that Unity keeps beside the scenes: layer names, tags, the screen and the
// game's version. The engine stand-in reads them from here.
using UnityEngine;

namespace Host
{
	public static class Settings
	{
		public const int ScreenWidth = 1920;
		public const int ScreenHeight = 1080;
		public const float ScreenDpi = 96f;
		public const string Version = "1.0";

		public static readonly string[] Layers =
		{
			"Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			"Tower", "Monster", "Spawning"
		};

		public static readonly string[] Tags =
		{
			"Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController",
			"Monster", "Tower", "Outlet"
		};

		public static void Apply()
		{
			Screen.width = ScreenWidth;
			Screen.height = ScreenHeight;
			Screen.dpi = ScreenDpi;
			Application.version = Version;
			for (int i = 0; i < LayerMask.layerNames.Length; i++)
				LayerMask.layerNames[i] = i < Layers.Length ? Layers[i] : null;
			GameObject.definedTags.Clear();
			GameObject.definedTags.AddRange(Tags);
		}
	}
}
