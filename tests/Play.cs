using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes on the engine stand-in and runs frames, as the start does.
/// </summary>
static class Play {
	public const float Step = 1f / 30f;

	public static void Load(string scene) {
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel(scene);
		Host.RunFrame(Step);
	}

	/// <summary>
	/// Level1 with Gameplay on top, its first three rooms spawned and filled.
	/// </summary>
	public static void Level() {
		Load("Level1");
		Run(2 * Step);
	}

	public static void Run(float seconds) {
		for (int i = 0; i < Mathf.Floor(seconds / Step + 0.5f); i ++) {
			Host.RunFrame(Step);
		}
	}

	public static T Find<T>() where T : Object {
		return Object.FindObjectsOfType<T>().FirstOrDefault();
	}

	public static T Spawn<T>(T prefab, float x, float y) where T : Object {
		return (T)Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	public static Room Template(string name) {
		RoomGenerator rooms = RoomGenerator.instance;
		return rooms._roomPool.SelectMany(pool => pool).Concat(rooms._miniBossRoomsPool).Concat(rooms._bossRoomsPool).First(r => r.name == name);
	}

	/// <summary>
	/// A room template cloned and woken at height y, as RoomGenerator spawns it.
	/// </summary>
	public static Room Room(string name, float y) {
		Room room = Spawn(Template(name), 0, y);
		room.gameObject.SetActive(true);
		return room;
	}

	/// <summary>
	/// The room spawners' enemy prefabs: horizontal, vertical, snowman, vertical thrower,
	/// horizontal thrower, health dropper.
	/// </summary>
	public static Enemy[] Tiers() {
		EnemySpawner s = Template("Snowfield").GetComponentInChildren<EnemySpawner>();
		return s.difficulty0Prefabs.Concat(s.difficulty1Prefabs).Concat(s.difficulty2Prefabs)
			.Concat(s.difficulty3Prefabs).Concat(s.difficulty4Prefabs).ToArray();
	}

	/// <summary>
	/// Speed up, attack up, health, weapon, coal bag, homing bag.
	/// </summary>
	public static List<Collectible> PowerUps() {
		return Template("Snowfield").GetComponentInChildren<PowerUpSpawner>().powerUpPrefabs;
	}

	/// <summary>
	/// Moves the camera up a room's height and the player with it, healed, and runs a frame.
	/// </summary>
	public static void Climb() {
		Transform camera = MainCamera.instance.transform;
		camera.position += Vector3.up * 10.5f;
		Player.instance.transform.position = new Vector3(0, camera.position.y, 0);
		Player.instance.Heal(Player.startingHealth);
		Host.RunFrame(Step);
	}

	public static Projectile[] Flying() {
		return ProjectileManager.instance.projectiles.Where(p => p.gameObject.activeSelf).ToArray();
	}
}
