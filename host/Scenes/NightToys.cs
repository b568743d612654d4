// The toys' part of every night scene: TowerData with the tower selection's toy data, TowerManager
// with the toys the night offers (LevelInfoTS's lists), InputManager and TowerPlacement on the main
// camera (InputManager projects through the Camera on its object; TowerBase looks TowerPlacement up
// there), the uGUI toy bar
// (TowerOptionsViewController with five TowerOption entries "TowerOption1".."TowerOption5",
// pressed with click) and the older bar of TowerUI icons named after their toy along the top of
// the screen, in front of the UI Camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class NightToys
	{
		// How many of Toys.Keys each night offers, scenes 6 to 24 (LevelInfoTS's lists).
		static readonly int[] offered = { 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 7, 8, 8, 8, 9, 9, 9 };

		[NightPart(10)]
		static void Build(NightScene night)
		{
			TowerSelectScene.BuildToys(Kit.Obj("TowerData").Add<TowerData>());
			TowerManager manager = Kit.Obj("TowerManager").Add<TowerManager>();
			manager.towerUnlocks = Toys.Keys.Take(offered[night.level - 6]).Select(key =>
				new Tower(key, true, Toys.Prefab(key), Kit.Texture(key + " Icon"), Toys.Cost(key), Kit.Sprite(key + " Icon"), 0)).ToArray();

			GameObject cam = night.mainCamera.gameObject;
			cam.Add<InputManager>();
			TowerPlacement placement = cam.Add<TowerPlacement>();
			placement.canUpgrade = true;
			placement.placementEffect = Kit.Prefab("Placement Effect", go =>
			{
				go.Add<Renderer>();
				go.Add<PlacementEffectGrow>();
				go.Add<DestroyAfterTime>().delay = 0.25f;
			});

			// Every shot takes a muzzle flash, every Robot attack up to five bolts, each for 0.6 s.
			foreach (string pool in new[] { "Muzzleflash Pool", "Lightning Pool" })
				GameObject.Find(pool).GetComponent<ObjectPool>().poolSize = 40;

			GameObject bar = Kit.Obj("TowerBar", night.mainCanvas.transform);
			TowerOptionsViewController options = bar.Add<TowerOptionsViewController>();
			for (int i = 0; i < options.Options.Length; i++)
			{
				string name = "TowerOption" + (i + 1);
				TowerOption option = Kit.Obj(name, bar.transform).Add<TowerOption>();
				option.InUse = true;
				option.IconImage = Kit.Image(option.transform, name + " Icon");
				option.CostText = Kit.Text(option.transform, name + " Cost");
				options.Options[i] = option;
			}

			// The icons TowerManager will hold: the chosen toys when it takes them (its Start), else
			// the night's own.
			List<string> keys = TowerSelector.ParseSelectedTowers();
			if (keys == null || night.name == "BedroomTutorial" || night.name == "BedroomNight1")
				keys = manager.towerUnlocks.Select(t => t.key).ToList();
			for (int i = 0; i < keys.Count; i++)
			{
				TowerUI icon = night.PlaceUI<TowerUI>(keys[i], new Vector2(0.22f + 0.08f * i, 0.06f), new Vector2(0.06f, 0.1f));
				// TowerUI.Start scales the icon to twice maxSize: a collider of one screen in UI
				// units then covers maxSize.
				icon.GetComponent<BoxCollider>().size = new Vector3(16f / 9f, 1f, 0.1f);
				Kit.Obj("CostText", icon.transform).Add<TextMesh>();
			}
		}
	}
}
