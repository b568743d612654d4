// The monster prefabs MonsterManager hands out by key: every kind RegularWave.SpawnAMonster asks
// for and the bosses of the rooms. Each has its kind's script, MonsterMovement, MonsterHealth with
// a health bar, a sprite child, a collider on the Monster layer and a death object.
using System;
using UnityEngine;

namespace Host
{
	public static class Monsters
	{
		// key, health, speed
		static readonly (string key, float health, float speed)[] kinds =
		{
			("DustBunny", 10, 1.5f), ("Spider", 8, 2f), ("SockWorm", 20, 1f), ("Combat", 8, 2f),
			("Chatterbox", 15, 1.5f), ("Tortoiseshell", 40, 0.8f), ("Jester", 15, 1.5f), ("Gool", 25, 1f),
			("Fairy", 10, 2f), ("DustMonster", 10, 1.5f),
			("CoatBoss", 200, 0.8f), ("Wraith", 200, 0.8f), ("Chef", 200, 0.8f), ("RatTatTat", 200, 0.8f),
			("DollBoss", 200, 0.8f), ("GarageBoss", 200, 0.8f)
		};

		public static Monster[] All()
		{
			return Array.ConvertAll(kinds, k => new Monster { key = k.key, prefab = Get(k.key) });
		}

		public static GameObject Get(string key)
		{
			var kind = Array.Find(kinds, k => k.key == key);
			return Kit.Prefab(key, go =>
			{
				go.layer = 9;
				go.Add<SphereCollider>().radius = 0.3f;
				GameObject sprite = Kit.Obj("Sprite", go.transform);
				sprite.Add<SpriteRenderer>().sprite = Kit.Sprite(key);
				sprite.Add<Animator>();

				MonsterBase monster = (MonsterBase)go.AddComponent(Script(key));
				monster.spriteChild = sprite;
				monster.deathSounds = new[] { Kit.Clip(key + " Death") };
				monster.deathObject = DeathObject(monster is BossBase);
				monster.TeddyDamage = 2f;
				if (monster is Spider spider)
				{
					GameObject eyes = Kit.Obj("Eyes", sprite.transform);
					eyes.Add<Animator>();
					eyes.Add<Spiderblink>();
					spider.otherSpriteChild = eyes;
				}

				MonsterMovement movement = key == "Fairy" || key == "Combat" ? go.Add<FlyingMonsterMovement>() : go.Add<MonsterMovement>();
				movement.speed = kind.speed;
				MonsterHealth health = go.Add<MonsterHealth>();
				health.maxHealth = kind.health;
				health.healthBar = Kit.Obj("HealthBar", new Vector3(0, 0, 0.8f), go.transform);
				GameObject geom = Kit.Obj("HealthBarGeom", health.healthBar.transform);
				geom.Add<MeshFilter>().sharedMesh = new Mesh { name = "HealthBar", vertexCount = 4 };
				geom.Add<Renderer>();
			});
		}

		static Type Script(string key)
		{
			switch (key)
			{
				case "Combat": return typeof(ComBat);
				case "Wraith": case "Chef": return typeof(BossBase);
				default: return typeof(Monster).Assembly.GetType(key);
			}
		}

		/// <summary>What is left where a monster dies: its sound, then gone; a boss's also a burst.</summary>
		static GameObject DeathObject(bool boss)
		{
			return Kit.Prefab(boss ? "BossDeath" : "MonsterDeath", go =>
			{
				Kit.Audio(go, "Poof", 0.5f);
				go.Add<DestroyAfterTime>().delay = 1f;
				if (boss) Kit.Obj("Burst", go.transform).Add<DestroyAfterParticlesDone>();
			});
		}
	}
}
