// The night scenes (build indices 6 to 24): the 12 x 9 grid with its walls, starting points and the
// bed, the main camera looking down on it, the UI Camera, the night's managers with the level's
// waves (NightLevels), Casey, the anxiety counter, the main canvas with its view controllers, and
// every object the night's scripts look up by name. Later parts (toys, power-ups, controls, ...)
// add themselves with a static method marked [NightPart(order)] taking the NightScene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>Marks a static void Build(NightScene night) that adds a part to every night scene.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class NightPartAttribute : Attribute
	{
		/// <summary>
		/// Parts run in ascending order, and parts with the same order run sorted by the full name
		/// of their declaring type (see Parts). The default is 0.
		/// </summary>
		public readonly int order;
		public NightPartAttribute(int order = 0) { this.order = order; }
	}

	/// <summary>What a night part needs of the scene being built.</summary>
	public class NightScene
	{
		public string name;
		/// <summary>
		/// This is the scene's index in BuildList.Names, or -1 if the scene is not listed.
		/// NightToys reads offered[level - 6], so the first night scene must sit at index 6.
		/// </summary>
		public int level;
		public NightLevel data;
		public Camera mainCamera;
		public Transform uiCamera;
		public Canvas mainCanvas;
		public RoomUIViewController roomUI;
		public ControlPanelViewController controlPanel;
		public GridManager grid;
		public NightManager nightManager;
		public GameObject casey;

		/// <summary>A UIElement in front of the UI Camera, centred at a screen fraction (y from the top,
		/// as UIElement.position), with a renderer and a collider of the given size.</summary>
		public T PlaceUI<T>(string name, Vector2 position, Vector2 size) where T : UIElement
		{
			Camera cam = uiCamera.GetComponent<Camera>();
			// h is half the view height and w is half its width. With orthographicSize 1 and a
			// 16:9 screen, h = 1 and w ≈ 1.78.
			float h = cam.orthographicSize, w = h * cam.aspect;
			// The screen fraction spans the view from -w to w and from -h to h, with y flipped
			// because it counts from the top. For example, (0.94, 0.35) gives x = 0.88 × 1.78 ≈
			// 1.56 and y = (0.65 × 2 - 1) × 1 = 0.3.
			GameObject go = Kit.Obj(name, new Vector3((position.x * 2f - 1f) * w, ((1f - position.y) * 2f - 1f) * h, 2f), uiCamera);
			go.layer = 5;
			go.Add<Renderer>();
			// The collider covers the given fraction of the full 2w by 2h view. Size (0.08, 0.12)
			// on the 16:9 view above is about 0.28 by 0.24 units.
			go.Add<BoxCollider>().size = new Vector3(size.x * 2f * w, size.y * 2f * h, 0.1f);
			T ui = go.Add<T>();
			ui.position = position;
			ui.maxSize = size;
			return ui;
		}
	}

	public static class NightBuilder
	{
		[Scene("BedroomTutorial", "BedroomNight1", "BedroomNight2", "BedroomNight3", "LivingRoom1", "LivingRoom2", "LivingRoom3",
			"Kitchen1", "Kitchen2", "Kitchen3", "Basement1", "Basement2", "Basement3", "attic1", "attic2", "attic3",
			"Garage1", "Garage2", "Garage3")]
		static void Build(string sceneName)
		{
			// A name that NightLevels has no entry for throws KeyNotFoundException here.
			NightLevel data = NightLevels.Get(sceneName);
			NightScene night = new NightScene { name = sceneName, level = Array.IndexOf(BuildList.Names, sceneName), data = data };

			// This gives a straight-down view centred on the grid, since x 0 to 11 and z 0 to 8
			// have their middle at (5.5, 4).
			night.mainCamera = Kit.MainCamera(new Vector3(5.5f, 20f, 4f), new Vector3(90f, 0f, 0f), 5.5f);
			night.mainCamera.gameObject.Add<Animation>();
			// PlaceUI reads this camera's orthographicSize and aspect to lay out every UIElement
			// placed in front of it.
			GameObject uiCamera = Kit.Obj("UI Camera", new Vector3(1000f, 0f, 0f));
			uiCamera.Add<Camera>().orthographicSize = 1f;
			night.uiCamera = uiCamera.transform;
			Kit.Audio(Kit.Obj("Music"), sceneName + " Music", 120f);

			// The order matters. The grid, managers, Casey and canvas fill the NightScene fields,
			// and BuildLookups creates the named objects, before any part runs. For example,
			// NightToys finds "Muzzleflash Pool" by name and NightAchievements adds to
			// night.casey.
			BuildGrid(night);
			BuildManagers(night);
			BuildCasey(night);
			BuildCanvas(night);
			BuildLookups();
			BuildRoom(data.room);

			// Invoke passes the single NightScene. A marked method with any other parameter list
			// throws here.
			foreach (MethodInfo part in Parts())
				part.Invoke(null, new object[] { night });
		}

		static IEnumerable<MethodInfo> Parts()
		{
			// This scans every type in the assembly for static methods, public or not, that carry
			// the attribute. For example, NightToys (10) runs before NightAchievements (50), which
			// runs before NightPowerUps (60).
			return typeof(NightBuilder).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(m => m.GetCustomAttribute<NightPartAttribute>() != null)
				.OrderBy(m => m.GetCustomAttribute<NightPartAttribute>().order).ThenBy(m => m.DeclaringType.FullName);
		}

		static void BuildGrid(NightScene night)
		{
			NightLevel data = night.data;
			// Walls come as flat x, z pairs, and the i + 1 bound drops a trailing odd value. The
			// default room's {5, 3, 5, 4, 5, 5} gives walls at (5, 3), (5, 4) and (5, 5).
			for (int i = 0; i + 1 < data.walls.Length; i += 2)
				Kit.Obj("Wall", new Vector3(data.walls[i], 0f, data.walls[i + 1])).Add<BoxCollider>().size = new Vector3(0.8f, 1f, 0.8f);

			GridManager grid = Kit.Obj("GridManager").Add<GridManager>();
			// There is one starting point per start row, all at x 0. Kitchen's {1, 4, 7} gives (0,
			// 0, 1), (0, 0, 4) and (0, 0, 7).
			grid.startingPoints = data.starts.Select(z => new Vector3(0f, 0f, z)).ToArray();
			// There is a single end point, at x 11 on the bed row, half a cell before the bed at x
			// 11.5.
			grid.endPoints = new[] { new Vector3(11f, 0f, data.bed) };
			grid.placeIndicator = Kit.Prefab("PlaceIndicator", go => { go.Add<Renderer>(); go.SetActive(false); });
			grid.lineRenderPrefab = Kit.Prefab("PathLine", go =>
			{
				go.Add<LineRenderer>().sharedMaterial = Kit.Material("Path");
				go.Add<PathScroll>();
			});
			night.grid = grid;

			// The bed: monsters that reach the end point walk into its trigger (kept off the grid's
			// wall test on the Ignore Raycast layer).
			GameObject bed = Kit.Obj("Bed", new Vector3(11.5f, 0f, data.bed));
			bed.layer = 2;
			BoxCollider trigger = bed.Add<BoxCollider>();
			trigger.isTrigger = true;
			bed.Add<DestroyMonstersOnTrigger>();
			bed.Add<SpriteRenderer>().sprite = Kit.Sprite("Bed");
			bed.Add<RenderOrder>();

			// This trigger is one cell wide at x -0.5, just before the starting column. It is 9
			// deep about z 4, so it spans z -0.5 to 8.5 and covers all nine rows.
			GameObject edge = Kit.Obj("Spawn Edge", new Vector3(-0.5f, 0f, 4f));
			edge.layer = 2;
			BoxCollider edgeTrigger = edge.Add<BoxCollider>();
			edgeTrigger.isTrigger = true;
			edgeTrigger.size = new Vector3(1f, 1f, 9f);
			edge.Add<EnemyLayerChange>();
		}

		static void BuildManagers(NightScene night)
		{
			NightLevel data = night.data;
			FontManager fonts = Kit.Obj("FontManager").Add<FontManager>();
			fonts.mainSkin = Kit.Skin("Night");
			fonts.normalFont = Kit.Font("Normal");
			fonts.smallFont = Kit.Font("Small");

			GameObject go = Kit.Obj("NightManager");
			Kit.Audio(go, "Sunrise", 3f);
			go.Add<MonsterCounter>();
			go.Add<CapCounter>().startingCaps = data.caps;
			NightManager manager = go.Add<NightManager>();
			manager.roomName = data.room;
			manager.FBIcon = Kit.Texture("FBIcon");
			manager.starIcon = Kit.Texture("Star");
			manager.starBlankIcon = Kit.Texture("StarBlank");
			manager.monsterCoin = Kit.Texture("MonsterCoin");
			// The wave settings go into the Night object the manager already holds; nothing here
			// assigns manager.night.
			Night n = manager.night;
			n.regularWaves = data.waves;
			// Each start row spawns within a box centred at x 0 on that row, 0.6 deep along z and
			// flat in x and y, so spawns spread over z ± 0.3.
			n.spawnBounds = data.starts.Select(z => new Bounds(new Vector3(0f, 0f, z), new Vector3(0f, 0f, 0.6f))).ToArray();
			n.healthMultiplierByWave = 1.2f;
			if (data.boss != null)
				n.bossWave = new BossWave { boss = Monsters.Get(data.boss), startDelay = data.bossDelay, boundsSeed = data.waves.Length + 1 };
			go.Add<ShowProgress>();
			night.nightManager = manager;

			GameObject anxiety = Kit.Obj("AnxietyCounter");
			anxiety.Add<Animator>();
			Kit.Audio(anxiety, "Game Over", 2f);
			AnxietyCounter counter = anxiety.Add<AnxietyCounter>();
			// Sprites and animations are built from the same list, so index k is the same mood in
			// both arrays, from Calm at 0 to Terrified at 3.
			string[] moods = { "Calm", "Worried", "Scared", "Terrified" };
			counter.anxietySprites = moods.Select(m => Kit.Sprite("Casey " + m)).ToArray();
			counter.anxietyAnimations = moods.Select(m => Kit.Animations("Casey " + m)).ToArray();
			Transform bar = Kit.Obj("Bar", Kit.Obj("Meter", anxiety.transform).transform).transform;
			Kit.Obj("Fill", bar).Add<Renderer>().sharedMaterial = Kit.Material("AnxietyBar");
		}

		static void BuildCasey(NightScene night)
		{
			// Casey stands on the bed row at x 12.5, a cell beyond the bed, and starts with the
			// Calm look that is mood 0 of the anxiety counter.
			night.casey = Kit.Obj("Casey", new Vector3(12.5f, 0.5f, night.data.bed));
			night.casey.Add<SpriteRenderer>().sprite = Kit.Sprite("Casey Calm");
			night.casey.Add<Animator>().runtimeAnimatorController = Kit.Animations("Casey Calm");
			Kit.Audio(Kit.Obj("CaseyWhimper"), "Casey Whimper");
			Kit.Audio(Kit.Obj("CaseyScream"), "Casey Scream");
		}

		static void BuildCanvas(NightScene night)
		{
			night.mainCanvas = Kit.Canvas("MainCanvas");
			Transform c = night.mainCanvas.transform;
			night.roomUI = c.gameObject.Add<RoomUIViewController>();
			// One ControlPanelViewController serves both: roomUI.ControlPanel and
			// night.controlPanel point at the same component.
			night.controlPanel = night.roomUI.ControlPanel = c.gameObject.Add<ControlPanelViewController>();

			GameObject meter = Kit.Obj("AnxietyMeter", c);
			AnxietyMeterViewController anxiety = meter.Add<AnxietyMeterViewController>();
			anxiety.BarAnim = meter.Add<Animator>();
			anxiety.anxietyMeter = Kit.Image(meter.transform, "AnxietyFill");
			anxiety.StartingFillColor = Color.blue;
			anxiety.EndingFillColor = Color.red;

			GameObject currency = Kit.Obj("CurrencyPanel", c);
			CurrencyPanelViewController caps = currency.Add<CurrencyPanelViewController>();
			caps.GlowAnim = currency.Add<Animator>();
			caps.countText = Kit.Text(currency.transform, "Caps");

			GameObject clock = Kit.Obj("WaveClock", c);
			clock.Add<WaveClockViewController>().Arrow = Kit.Image(clock.transform, "Arrow");
		}

		/// <summary>The objects NightManager, AnxietyCounter, Sunrise, the monsters and the toys find by name.</summary>
		static void BuildLookups()
		{
			foreach (string name in new[] { "CountDownClock", "CountDownClockHourHand", "CountDownClockMinuteHand" })
				Kit.Obj(name, new Vector3(5.5f, 5f, 8f)).Add<Animation>();
			for (int i = 0; i < 6; i++)
				Kit.Audio(Kit.Obj("clocksound" + i), "Clock Tick", 0.5f);
			GameObject perfect = Kit.Obj("PerfectWave");
			perfect.Add<Animation>();
			Kit.Audio(perfect, "Perfect Wave");
			Kit.Obj("Vignette").Add<GUITexture>().texture = Kit.Texture("Vignette");
			Kit.Obj("Tower Highlight", new Vector3(0f, 100f, 0f)).Add<Renderer>();
			// This builds "Lightning Pool", "Muzzleflash Pool" and "Marble Pool", each with its
			// own sound. NightToys later raises the first two to 40 objects.
			foreach (string name in new[] { "Lightning", "Muzzleflash", "Marble" })
			{
				GameObject pool = Kit.Obj(name + " Pool");
				Kit.Audio(pool, name, 0.3f);
				pool.Add<ObjectPool>().prefab = Kit.Prefab(name, go => { go.Add<Renderer>(); go.Add<Animator>(); });
			}

			GameObject lights = Kit.Obj("Lights");
			lights.Add<Animation>();
			// A dim blue light sits over the grid's centre. Sunrise holds it together with the
			// warm colour it ends at.
			Light roomLight = Kit.Obj("Room Light", new Vector3(5.5f, 10f, 4f), lights.transform).Add<Light>();
			roomLight.color = new Color(0.2f, 0.2f, 0.5f);
			GameObject sun = Kit.Obj("Sunrise");
			sun.Add<Animation>();
			sun.Add<Projector>().material = Kit.Material("Sunrise");
			Sunrise sunrise = sun.Add<Sunrise>();
			sunrise.roomLight = roomLight;
			sunrise.endLightColor = new Color(1f, 0.9f, 0.6f);
			sunrise.thunders = new[] { Kit.Clip("Thunder 1", 3f), Kit.Clip("Thunder 2", 3f) };
		}

		/// <summary>Each room's own props and effects.</summary>
		static void BuildRoom(string room)
		{
			// The room is matched case-sensitively against the names NightLevels uses. Basement
			// and Garage have no case of their own, so they get the default clutter, for example
			// "Basement Clutter".
			switch (room)
			{
				case "Bedroom":
					GameObject door = Kit.Obj("BedroomDoor", new Vector3(-1f, 0f, 4f));
					door.Add<Animation>();
					Kit.Audio(door, "Door Creak");
					door.Add<BedroomDoorOpen>();
					GameObject cat = Kit.Obj("CatClock", new Vector3(12f, 0f, 8f));
					cat.Add<Animation>();
					cat.Add<CatClock>();
					break;
				case "LivingRoom":
					GameObject main = Kit.Obj("level_livingroom_main");
					main.Add<Animation>();
					Kit.Audio(main, "Wraith Enter", 2f);
					TVNoise tv = Kit.Obj("TV").Add<TVNoise>();
					tv.noiseTex = new Texture[] { Kit.Texture("Noise 1"), Kit.Texture("Noise 2") };
					tv.mat = Kit.Material("TV");
					break;
				case "Kitchen":
					Kit.Obj("door", Kit.Obj("KitchenStructure").transform).Add<Animation>();
					break;
				case "attic":
					Kit.Obj("Top", new Vector3(12f, 0f, 8f)).Add<RotateTop>();
					GameObject rainbow = Kit.Obj("Rainbow", new Vector3(12f, 0f, 0f));
					rainbow.Add<Renderer>();
					rainbow.Add<RainbowScroll>();
					break;
				default:
					GameObject clutter = Kit.Obj(room + " Clutter", new Vector3(12f, 0f, 1f));
					clutter.Add<Renderer>();
					clutter.Add<RenderOrder>();
					break;
			}
		}
	}
}
