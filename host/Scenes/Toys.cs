// The toy prefabs by TowerData's keys, for TowerManager (the night scenes) and TowerData (tower
// selection): each with its script, cost, range, fire delay and upgrades, a disabled collider on
// the Tower layer, an AudioSource, the children its script looks up (tower_soldier with
// MuzzleFlashSpawn, tower_penguin, tower_teddy, the fire truck's ladder and water spray, the
// unicorn's rainbow, the light house's lights), a range indicator, and the Sell and Upgrade
// buttons (TowerSell, TowerUp) that TowerBase hands to UIManager.AddUIElement.
using System;
using UnityEngine;

namespace Host
{
	public static class Toys
	{
		// key, script, cost, range, fire delay; in the order the nights offer them (LevelInfoTS)
		static readonly (string key, Type script, int cost, float range, float fireDelay)[] kinds =
		{
			("Soldier", typeof(Soldier), 6, 2.5f, 0.25f), ("Penguin", typeof(Penguin), 10, 2.5f, 1f),
			("Teddy", typeof(Teddy), 12, 3f, 0.5f), ("Blocks", typeof(Blocks), 2, 0f, 1f),
			("Firetruck", typeof(FireTruck), 14, 2.5f, 0.2f), ("Robot", typeof(Robot), 16, 3f, 1f),
			("Unicorn", typeof(Unicorn), 30, 2.5f, 0.5f), ("Light House", typeof(LightHouse), 15, 3f, 1f),
			("Helicopter", typeof(Helicopter), 18, 3f, 0.25f)
		};

		public static readonly string[] Keys = Array.ConvertAll(kinds, k => k.key);

		public static int Cost(string key) { return Array.Find(kinds, k => k.key == key).cost; }

		public static GameObject Prefab(string key)
		{
			var kind = Array.Find(kinds, k => k.key == key);
			if (kind.key == null) return null;
			return Kit.Prefab(key, go =>
			{
				go.tag = "Tower";
				go.layer = 8;
				GameObject model = Model(go, key);
				GameObject range = Kit.Obj("Range Indicator", go.transform);
				range.Add<Renderer>().sharedMaterial = Kit.Material("Range");
				range.SetActive(false);
				go.Add<BoxCollider>().enabled = false;
				Kit.Audio(go, key + " Placed");

				TowerBase tower = (TowerBase)go.AddComponent(kind.script);
				tower.towerName = key;
				tower.cost = kind.cost;
				tower.range = kind.range;
				tower.fireDelay = kind.fireDelay;
				tower.description = key;
				tower.prefab = Kit.Prefab(key + " Preview", p => p.Add<SpriteRenderer>().sprite = Kit.Sprite(key));
				if (key != "Blocks") tower.rangeIndicator = range;
				int levels = key == "Blocks" ? 0 : key == "Light House" ? 2 : 3;
				tower.upgrades = new TowerUpgrade[levels];
				for (int i = 0; i < levels; i++)
					tower.upgrades[i] = new TowerUpgrade { cost = kind.cost / 2 * (i + 1), rateOfFireReduction = 0.2f };
				tower.towerSelectUI = Button("Sell").GetComponent<TowerSell>();
				tower.towerUpgradeUI = Button("Upgrade").GetComponent<TowerUp>();
				tower.towerUpgradeMaterial = Kit.Material("Upgrade");
				tower.rank1Icon = Kit.Texture("Rank 1");
				tower.rank2Icon = Kit.Texture("Rank 2");
				tower.rank3Icon = Kit.Texture("Rank 3");
				Fill(tower, model);
			});
		}

		/// <summary>The first child: the toy's picture, with what its script finds under it.</summary>
		static GameObject Model(GameObject go, string key)
		{
			GameObject model = Kit.Obj("tower_" + key.ToLower().Replace(" ", ""), go.transform);
			model.Add<SpriteRenderer>().sprite = Kit.Sprite(key);
			model.Add<Animation>();
			switch (key)
			{
				case "Soldier":
					Kit.Obj("MuzzleFlashSpawn", new Vector3(0f, 0.5f, 0.4f), go.transform);
					break;
				case "Firetruck":
					Transform nozzle = Kit.Obj("Nozzle", Kit.Obj("Ladder", model.transform).transform).transform;
					Kit.Obj("Water Spray", nozzle).Add<ParticleSystem>().enableEmission = false;
					break;
				case "Light House":
					for (int i = 0; i < 3; i++)
						Kit.Obj("Light " + i, new Vector3(0f, 1f, 0f), model.transform).Add<SpriteRenderer>().enabled = i == 0;
					break;
				case "Unicorn":
					GameObject rainbow = Kit.Obj("Rainbow", go.transform);
					rainbow.Add<Renderer>().sharedMaterial = Kit.Material("Rainbow");
					rainbow.SetActive(false);
					break;
			}
			return model;
		}

		static void Fill(TowerBase tower, GameObject model)
		{
			switch (tower)
			{
				case Penguin penguin:
					penguin.snowball = Kit.Prefab("Snowball", go => { go.Add<Renderer>(); go.Add<Snowball>(); });
					break;
				case Teddy teddy:
					teddy.marblePrefab = Kit.Prefab("Marble", go => go.Add<Renderer>());
					break;
				case FireTruck truck:
					truck.ladder = model.transform.GetChild(0);
					break;
				case Unicorn unicorn:
					unicorn.rainbow = tower.transform.Find("Rainbow").gameObject;
					break;
				case LightHouse house:
					house.lightLocations = new GameObject[3];
					for (int i = 0; i < 3; i++) house.lightLocations[i] = model.transform.GetChild(i).gameObject;
					house.lightRange = new[] { 2.5f, 3f, 3.5f };
					house.smokeParticle = Kit.Prefab("Smoke", go => go.Add<ParticleSystem>());
					break;
			}
		}

		/// <summary>The Sell or Upgrade button: a picture in front of the UI Camera with a collider
		/// UIManager.CheckUIClick finds (8% x 12% of the screen).</summary>
		static GameObject Button(string name)
		{
			return Kit.Prefab(name, go =>
			{
				go.layer = 5;
				Material material = Kit.Material(name);
				material.mainTexture = Kit.Texture(name);
				go.Add<Renderer>().sharedMaterial = material;
				go.Add<BoxCollider>().size = new Vector3(0.08f * 2f * 16f / 9f, 0.12f * 2f, 0.1f);
				TowerMenu menu = name == "Sell" ? (TowerMenu)go.Add<TowerSell>() : go.Add<TowerUp>();
				menu.coinBackground = Kit.Texture("Coin Background");
				if (menu is TowerSell sell) sell.monsterPoof = Effect("Sell Poof", true);
				if (menu is TowerUp up) up.upgradeEffect = Effect("Upgrade Effect", false);
			});
		}

		/// <summary>A short effect that removes itself (DestroyAfterTime).</summary>
		static GameObject Effect(string name, bool sound)
		{
			return Kit.Prefab(name, go =>
			{
				go.Add<Renderer>();
				if (sound) Kit.Audio(go, name, 0.5f);
				go.Add<DestroyAfterTime>().delay = 0.5f;
			});
		}
	}
}
