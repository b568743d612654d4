// The build list: the scenes in build order (the indices the scripts compute with), the other names
// the code loads, and the scenes of screens that no build-list scene holds. Each scene's objects are
// made by a method marked [Scene("Name", ...)] in host/Scenes; it gets the scene's name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	[AttributeUsage(AttributeTargets.Method)]
	public class SceneAttribute : Attribute
	{
		public readonly string[] names;
		public SceneAttribute(params string[] names) { this.names = names; }
	}

	public static class BuildList
	{
		public static readonly string[] Names =
		{
			"Menu", "Credits", "Store", "LevelSelect", "towerSelector", "Intro", "BedroomTutorial",
			"BedroomNight1", "BedroomNight2", "BedroomNight3", "LivingRoom1", "LivingRoom2", "LivingRoom3",
			"Kitchen1", "Kitchen2", "Kitchen3", "Basement1", "Basement2", "Basement3",
			"attic1", "attic2", "attic3", "Garage1", "Garage2", "Garage3"
		};

		public static void Register()
		{
			Dictionary<string, Action> builders = new Dictionary<string, Action>();
			foreach (Type t in typeof(BuildList).Assembly.GetTypes())
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					SceneAttribute a = m.GetCustomAttribute<SceneAttribute>();
					if (a == null) continue;
					foreach (string name in a.names)
					{
						string sceneName = name;
						builders[sceneName] = () => m.Invoke(null, new object[] { sceneName });
					}
				}

			for (int i = 0; i < Names.Length; i++)
			{
				Action build;
				builders.TryGetValue(Names[i], out build);
				Player.RegisterScene(i, Names[i], build);
				builders.Remove(Names[i]);
			}
			foreach (var extra in builders)
				Player.RegisterScene(-1, extra.Key, extra.Value);
			Player.RegisterAlias("4.6 Menu", "Menu");
		}
	}
}
