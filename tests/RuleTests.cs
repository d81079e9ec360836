using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests {
	const float Step = Play.Step;

	[Fact]
	public void DyingOrDeadTakesNoHitsAndADyingEnemyStopsCollidingAndShooting() {
		Play.Level();
		MainCamera.instance.locked = true;
		SnowSpikeMiniBoss spike = Play.Room("SnowSpikeRoom", 0).GetComponentInChildren<SnowSpikeMiniBoss>();
		Breakable crate = Play.Room("Hazards", 20).GetComponentInChildren<Breakable>();
		// One frame runs before Die so both new rooms have woken; the crate is then killed by one
		// hit and, 0.6 s later, still refuses hits.
		Host.RunFrame(Step);
		spike.Die();
		Assert.False(spike.Hurt(1));
		Assert.False(spike.collider2D.enabled);
		Assert.False(spike.GetComponentInChildren<SnowBallShooter>().enabled);
		Assert.True(crate.Hurt(1));
		Assert.True(crate.dead);
		Play.Run(0.6f);
		Assert.False(crate.Hurt(1));
	}

	[Fact]
	public void MiniBossModeHoldsTheCountUntilDefeatThenBossModeQueuesMusicAndLocksTheCamera() {
		Play.Level();
		RoomGenerator rooms = RoomGenerator.instance;
		// Climbing until difficulty reaches 3 spawns 24 rooms in all, which the next assertion
		// pins down.
		while (rooms.difficulty < 3) {
			Play.Climb();
		}
		Assert.Equal(24, rooms.roomsSpawned);
		Play.Climb();
		Play.Climb();
		Assert.True(rooms.spawnedRooms.Last().miniBossRoom);
		// The count is taken with the mini-boss room last; further climbs must not raise it and
		// only report EmptyRoom.
		int count = rooms.roomsSpawned;
		Play.Climb();
		Assert.Equal(count, rooms.roomsSpawned);
		Assert.Equal("EmptyRoom", rooms.lastRoomSpawnedName);

		Enemy boss = Object.FindObjectsOfType<Enemy>().Single(e => e is SnowSpikeMiniBoss || e is SnowWorm);
		// The player's weapon may have hit it just now, so hits are tried until the window ends.
		for (int i = 0; i < 30 && !boss.Hurt(100); i ++) {
			Host.RunFrame(Step);
		}
		// After the hit lands, 1.1 s passes so the defeat can finish before the next climb resumes
		// the count.
		Play.Run(1.1f);
		Play.Climb();
		Assert.Equal(count + 1, rooms.roomsSpawned);

		while (rooms.difficulty < 5) {
			Play.Climb();
		}
		Host.RunFrame(Step);
		Assert.Same(MusicManager.instance.bossMusic, MusicManager.instance.audioSource.clip);
		// These loops are capped at six climbs, so a boss room that never appears fails the
		// assertion instead of hanging the test.
		for (int i = 0; i < 6 && !rooms.spawnedRooms.Last().bossRoom; i ++) {
			Play.Climb();
		}
		Room santaRoom = rooms.spawnedRooms.Last();
		Assert.True(santaRoom.bossRoom);
		for (int i = 0; i < 6 && !MainCamera.instance.locked; i ++) {
			Play.Climb();
		}
		Assert.True(MainCamera.instance.locked);
		Assert.Equal(santaRoom.transform.position.y, MainCamera.instance.transform.position.y);
	}

	[Fact]
	public void EnemySpawnersTakeTheHighestFilledTierAndSpawnNothingForANullPrefab() {
		Play.Level();
		// Difficulty 2 is in force for the first room's frame; it is raised to 4 only after that
		// room is filled.
		RoomGenerator.instance.difficulty = 2;
		Room second = Play.Room("Snowfield", 40);
		Host.RunFrame(Step);
		RoomGenerator.instance.difficulty = 4;
		Room fallThrough = Play.Room("Snowfield", 60);
		Room none = Play.Room("Snowfield", 80);
		// An emptied tier-4 list makes these spawners fall back to a lower filled tier, while a
		// null entry spawns nothing.
		foreach (EnemySpawner spawner in fallThrough.GetComponentsInChildren<EnemySpawner>()) {
			spawner.difficulty4Prefabs.Clear();
		}
		foreach (EnemySpawner spawner in none.GetComponentsInChildren<EnemySpawner>()) {
			spawner.difficulty4Prefabs = new List<Enemy> { null };
		}
		Host.RunFrame(Step);
		Assert.Equal(2, second.GetComponentsInChildren<EnemyThrowVertical>().Length);
		Assert.Equal(2, fallThrough.GetComponentsInChildren<EnemyThrowHorizontal>().Length);
		Assert.Empty(none.GetComponentsInChildren<Enemy>());
		// No spawner is left once its room has been filled.
		Assert.Empty(Object.FindObjectsOfType<EnemySpawner>());
	}

	[Fact]
	public void WeaponPickupsRemoveThemselvesOnceThePlayerHoldsThree() {
		Play.Level();
		Player player = Player.instance;
		List<Collectible> powerUps = Play.PowerUps();
		for (int i = 0; i < 2; i ++) {
			// Index 3 is the weapon pickup; two added weapons plus the starting one make three.
			GameObject weapon = (GameObject)Object.Instantiate(((ItemAdder)powerUps[3]).itemPrefab);
			player.AddWeapon(weapon.GetComponent<Weapon>(), Vector3.zero);
		}
		Collectible extraWeapon = Play.Spawn(powerUps[3], 4, 0);
		Collectible bag = Play.Spawn(powerUps[4], -4, 0);
		Play.Run(2 * Step);
		// A destroyed Unity object converts to false, so this checks the weapon pickup removed
		// itself while the bag stayed.
		Assert.False(extraWeapon);
		Assert.True(bag);
	}

	[Fact]
	public void ImprovedStatsStopAtTheirCaps() {
		Play.Level();
		Player player = Player.instance;
		// The player is hurt first so the assertion shows the health gain also refilled health up
		// to the cap of 10.
		player.Hurt(1);
		player.ImproveStat(PlayerStat.Health, 20);
		player.ImproveStat(PlayerStat.Damage, 20);
		player.ImproveStat(PlayerStat.Speed, 20);
		player.ImproveStat(PlayerStat.Attack, 20);
		Assert.Equal(10f, player.maxHealth);
		Assert.Equal(10f, player.health);
		Assert.Equal(10f, player.weapons[0].damage);
		Assert.Equal(10f, player.speed);
		Assert.Equal(0.875f, player.weapons[0].rotateTime, 3);
	}

	[Fact]
	public void ShootersFireBurstsEveryFireTimeAndSprayRoundTheClock() {
		Play.Level();
		MainCamera.instance.locked = true;
		Player.instance.transform.position = new Vector3(7, -4, 0);
		SnowBallShooter turret = Play.Room("Hazards", 0).GetComponentInChildren<SnowBallShooter>();
		// No shot by 1.9 s, and a burst of three by 2.9 s.
		Play.Run(1.9f);
		Assert.Empty(Play.Flying());
		Play.Run(1f);
		Assert.Equal(3, Play.Flying().Length);
		Assert.False(turret.burstsInProgress);

		Projectile[] burst = Play.Flying();
		turret.sprayAndPray = true;
		turret.bursts = 4;
		turret.burstDelay = 0;
		// Setting fireCounter to fireTime with no burst delay makes all four bursts fire within
		// 0.2 s.
		turret.fireCounter = turret.fireTime;
		Play.Run(0.2f);
		// Each new shot's offset from the turret is rounded to a unit axis, so a spray shows up as
		// the four sorted directions.
		IEnumerable<string> directions = Play.Flying().Except(burst).Select(p => p.transform.position - turret.transform.position)
			.Select(d => (int)System.Math.Round(d.normalized.x) + "," + (int)System.Math.Round(d.normalized.y)).OrderBy(d => d);
		Assert.Equal(new[] { "-1,0", "0,-1", "0,1", "1,0" }, directions);
	}

	[Fact]
	public void ThePoolGrowsByOneWhenEveryProjectileFliesAndReusesFreedOnes() {
		Play.Level();
		ProjectileStats stats = new ProjectileStats { team = Team.Enemy, lifeSpan = 0.5f };
		// None of these 21 shots has expired yet, so each one needs a new pool entry.
		for (int i = 0; i < 21; i ++) {
			ProjectileManager.instance.FireProjectile(stats, new Vector3(-7, 0, 0), Vector3.down);
		}
		Assert.Equal(21, ProjectileManager.instance.projectiles.Count);
		Play.Run(0.6f);
		Assert.Empty(Play.Flying());
		// Every shot expired after its 0.5 s lifespan, so this one reuses a freed projectile and
		// the count stays at 21.
		ProjectileManager.instance.FireProjectile(stats, new Vector3(-7, 0, 0), Vector3.down);
		Assert.Equal(21, ProjectileManager.instance.projectiles.Count);
	}
}
