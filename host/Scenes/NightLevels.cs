// The night scenes' own data (scene content, like art): each room's walls, starting rows and bed
// row on the 12 x 9 grid, and each night's caps, waves and boss. Kept small: a few short waves per
// night, a boss wave on the third night of a room.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// A NightLevel is filled in two steps: Room sets the layout fields, then Night sets the room
	/// name, caps, boss and waves.
	/// </summary>
	public class NightLevel
	{
		public string room;
		public int[] starts;           // z of each starting point, at x 0
		public int bed;                // z of the bed, at x 11
		public int[] walls;            // cells x, z, x, z, ...
		public int caps;
		public RegularWave[] waves;
		public string boss;            // MonsterManager key, or null
		/// <summary>
		/// No night in the table changes this, so every boss wave starts after 3 s.
		/// </summary>
		public float bossDelay = 3f;
	}

	public static class NightLevels
	{
		/// <summary>
		/// Each call builds a new object, so Night's changes never reach another level. Any name
		/// without a case, Bedroom included, gets the single three-cell wall at x 5. Every layout
		/// puts the bed on row 4.
		/// </summary>
		static NightLevel Room(string room)
		{
			switch (room)
			{
				// LivingRoom has a three-cell column at x 4 (rows 3 to 5) and single cells at (8,
				// 1) and (8, 7).
				case "LivingRoom": return new NightLevel { starts = new[] { 2, 6 }, bed = 4, walls = new[] { 4, 3, 4, 4, 4, 5, 8, 1, 8, 7 } };
				case "Kitchen": return new NightLevel { starts = new[] { 1, 4, 7 }, bed = 4, walls = new[] { 3, 4, 6, 2, 6, 6 } };
				case "Basement": return new NightLevel { starts = new[] { 1, 7 }, bed = 4, walls = new[] { 5, 2, 5, 3, 5, 5, 5, 6 } };
				case "attic": return new NightLevel { starts = new[] { 4 }, bed = 4, walls = new[] { 3, 3, 3, 5, 7, 4, 9, 2, 9, 6 } };
				case "Garage": return new NightLevel { starts = new[] { 2, 6 }, bed = 4, walls = new[] { 6, 3, 6, 4, 6, 5, 3, 1, 3, 7 } };
				default: return new NightLevel { starts = new[] { 4 }, bed = 4, walls = new[] { 5, 3, 5, 4, 5, 5 } };
			}
		}

		/// <summary>A regular wave: its delay, the seconds it spawns over, and its kinds.</summary>
		static RegularWave W(float delay, float spawntime, WaveNumbers kinds)
		{
			// Every wave gets the same straight-line spawn curve. For example, W(4, 2, ...) waits
			// 4 s and spawns over 2 s.
			return new RegularWave { startDelay = delay, spawntime = spawntime, waveNumbers = kinds, spawnCurve = AnimationCurve.Linear(0, 0, 1, 1) };
		}

		/// <summary>
		/// The table holds factories rather than values, so each Get builds fresh NightLevel and
		/// RegularWave objects and one load's changes leave the next untouched. Every night has
		/// three waves, the first after 4 s and the others after 1 s. Caps climb by 5 a night
		/// across each room's three numbered nights (Bedroom 20, 25, 30). Only those third nights,
		/// not the tutorial, name a boss.
		/// </summary>
		static readonly Dictionary<string, Func<NightLevel>> nights = new Dictionary<string, Func<NightLevel>>
		{
			["BedroomTutorial"] = () => Night("Bedroom", 14, null, W(4, 2, new WaveNumbers { DustBunny = 2 }), W(1, 3, new WaveNumbers { DustBunny = 4 }), W(1, 3, new WaveNumbers { DustBunny = 5 })),
			["BedroomNight1"] = () => Night("Bedroom", 20, null, W(4, 1, new WaveNumbers { DustBunny = 1 }), W(1, 1, new WaveNumbers { DustBunny = 2 }), W(1, 1, new WaveNumbers { DustBunny = 1, Spider = 1 })),
			["BedroomNight2"] = () => Night("Bedroom", 25, null, W(4, 2, new WaveNumbers { DustBunny = 2 }), W(1, 2, new WaveNumbers { DustBunny = 2, Spider = 1 }), W(1, 2, new WaveNumbers { Spider = 2, SockWorm = 1 })),
			["BedroomNight3"] = () => Night("Bedroom", 30, "CoatBoss", W(4, 2, new WaveNumbers { DustBunny = 2 }), W(1, 2, new WaveNumbers { Spider = 2 }), W(1, 2, new WaveNumbers { DustBunny = 1, SockWorm = 2 })),
			["LivingRoom1"] = () => Night("LivingRoom", 30, null, W(4, 3, new WaveNumbers { DustBunny = 3, ComBat = 2 }), W(1, 3, new WaveNumbers { Chatterbox = 2, Spider = 3 }), W(1, 3, new WaveNumbers { ComBat = 2, Chatterbox = 2 })),
			["LivingRoom2"] = () => Night("LivingRoom", 35, null, W(4, 3, new WaveNumbers { ComBat = 3, Chatterbox = 2 }), W(1, 3, new WaveNumbers { Chatterbox = 2, Jester = 2 }), W(1, 3, new WaveNumbers { Jester = 3, ComBat = 2 })),
			["LivingRoom3"] = () => Night("LivingRoom", 40, "Wraith", W(4, 3, new WaveNumbers { Chatterbox = 3 }), W(1, 3, new WaveNumbers { Jester = 2, ComBat = 1 }), W(1, 3, new WaveNumbers { ComBat = 3 })),
			["Kitchen1"] = () => Night("Kitchen", 40, null, W(4, 3, new WaveNumbers { Gool = 2, DustBunny = 3 }), W(1, 3, new WaveNumbers { ToothFairy = 3, Gool = 1 }), W(1, 3, new WaveNumbers { Tortoiseshell = 2, ToothFairy = 2 })),
			["Kitchen2"] = () => Night("Kitchen", 45, null, W(4, 3, new WaveNumbers { ToothFairy = 4 }), W(1, 3, new WaveNumbers { Gool = 3, Tortoiseshell = 1 }), W(1, 3, new WaveNumbers { Tortoiseshell = 2, Jester = 3 })),
			["Kitchen3"] = () => Night("Kitchen", 50, "Chef", W(4, 3, new WaveNumbers { Gool = 3 }), W(1, 3, new WaveNumbers { ToothFairy = 3 }), W(1, 3, new WaveNumbers { Tortoiseshell = 2 })),
			["Basement1"] = () => Night("Basement", 50, null, W(4, 3, new WaveNumbers { Spider = 4, SockWorm = 2 }), W(1, 3, new WaveNumbers { Gool = 3 }), W(1, 3, new WaveNumbers { Spider = 3, Gool = 2 })),
			["Basement2"] = () => Night("Basement", 55, null, W(4, 3, new WaveNumbers { SockWorm = 4 }), W(1, 3, new WaveNumbers { Spider = 4, Tortoiseshell = 1 }), W(1, 3, new WaveNumbers { Gool = 3, Spider = 3 })),
			["Basement3"] = () => Night("Basement", 60, "RatTatTat", W(4, 3, new WaveNumbers { Spider = 3 }), W(1, 3, new WaveNumbers { SockWorm = 3 }), W(1, 3, new WaveNumbers { Gool = 2, Spider = 1 })),
			["attic1"] = () => Night("attic", 60, null, W(4, 3, new WaveNumbers { Jester = 3, Chatterbox = 2 }), W(1, 3, new WaveNumbers { ToothFairy = 4 }), W(1, 3, new WaveNumbers { Tortoiseshell = 2, Jester = 2 })),
			["attic2"] = () => Night("attic", 65, null, W(4, 3, new WaveNumbers { Chatterbox = 4 }), W(1, 3, new WaveNumbers { Jester = 3, ToothFairy = 2 }), W(1, 3, new WaveNumbers { Tortoiseshell = 3, Chatterbox = 2 })),
			["attic3"] = () => Night("attic", 70, "DollBoss", W(4, 3, new WaveNumbers { Jester = 3 }), W(1, 3, new WaveNumbers { ToothFairy = 3 }), W(1, 3, new WaveNumbers { Chatterbox = 2, Tortoiseshell = 1 })),
			["Garage1"] = () => Night("Garage", 70, null, W(4, 3, new WaveNumbers { DustBunny = 2, Spider = 2, ComBat = 2 }), W(1, 3, new WaveNumbers { Gool = 2, Jester = 2 }), W(1, 3, new WaveNumbers { ToothFairy = 3, Tortoiseshell = 2 })),
			["Garage2"] = () => Night("Garage", 75, null, W(4, 3, new WaveNumbers { SockWorm = 2, Chatterbox = 3 }), W(1, 3, new WaveNumbers { ToothFairy = 3, Gool = 2 }), W(1, 3, new WaveNumbers { Jester = 3, Tortoiseshell = 2 })),
			["Garage3"] = () => Night("Garage", 80, "GarageBoss", W(4, 3, new WaveNumbers { Spider = 3 }), W(1, 3, new WaveNumbers { Jester = 2, ToothFairy = 1 }), W(1, 3, new WaveNumbers { Tortoiseshell = 2, Gool = 1 })),
		};

		/// <summary>
		/// Night combines a room layout with the night's own values, and the waves arrive as params
		/// in play order.
		/// </summary>
		static NightLevel Night(string room, int caps, string boss, params RegularWave[] waves)
		{
			NightLevel level = Room(room);
			level.room = room;
			level.caps = caps;
			level.boss = boss;
			level.waves = waves;
			// The waves are numbered 1, 2, 3 in order, with seed and boundsSeed set alike.
			// BuildManagers gives a boss wave the next number.
			for (int i = 0; i < waves.Length; i++) waves[i].seed = waves[i].boundsSeed = i + 1;
			return level;
		}

		/// <summary>
		/// An unknown scene name throws KeyNotFoundException from the dictionary indexer.
		/// </summary>
		public static NightLevel Get(string sceneName) { return nights[sceneName](); }
	}
}
