/*
 * Runs the game's scenes end to end and checks what the player would meet. Each test loads a scene
 * through Play.Load or Play.Level, then advances simulated time with Host.RunFrame (one frame of
 * the given length in seconds) or Play.Run (a span of seconds). It asserts on components,
 * singleton instances, UI text, PlayerPrefs and Application.loadedLevelName. Input comes through
 * Input.SetAxis, Input.SetMouseButton, Input.mousePosition and CrossPlatformInputManager.SetAxis,
 * and objects under test are placed with Play.Spawn, Play.Room and Play.Template. After a reload,
 * singletons are read again through their instance fields rather than through old references.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// One test a job, run on the example's scenes.
/// </summary>
public class JobTests {
	/// <summary>
	/// Play's frame length: Play.Run(2 * Step) spans two such frames, and Host.RunFrame(Step) spans
	/// one.
	/// </summary>
	const float Step = Play.Step;

	[Fact]
	public void TitleClickLoadsTheLevelOnceAndTheTitleMusicOutlivesIt() {
		Play.Load("Start");
		StartScreen title = Play.Find<StartScreen>();
		AudioSource music = TitleMusicPersistant.instance.audioSource;
		Assert.True(music.isPlaying);
		// StartIntro follows StartLevel at once, yet Level1 is what loads, so only the first
		// request takes effect; the LOADING... text is set before any frame runs.
		title.StartLevel();
		title.StartIntro();
		Assert.Equal("LOADING...", title.startText.text);
		Play.Run(2 * Step);
		Assert.Equal("Level1", Application.loadedLevelName);
		// Entering the level stops the title music without destroying it: the same AudioSource
		// captured above is checked again after the return to Start.
		Assert.False(music.isPlaying);

		Application.LoadLevel("Start");
		Play.Run(2 * Step);
		// After the return exactly one TitleMusicPersistant is active, and the source captured at
		// the start is playing again.
		Assert.Single(Object.FindObjectsOfType<TitleMusicPersistant>());
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void IntroRisesAndLoadsTheLevelAfter38Seconds() {
		Play.Load("Intro");
		IntroScroll intro = Play.Find<IntroScroll>();
		Host.RunFrame(1f);
		// The third argument of xUnit's Assert.Equal is the number of decimal places compared,
		// here 3.
		Assert.Equal(60f, intro.transform.position.y, 3);
		// With the first frame, these 37 make 38 s and Intro still shows; the 0.5 s frame after it
		// reaches 38.5 s and loads Level1, so the switch falls in (38, 38.5] s.
		for (int i = 0; i < 37; i ++) {
			Host.RunFrame(1f);
		}
		Assert.Equal("Intro", Application.loadedLevelName);
		Host.RunFrame(0.5f);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartFillsThePoolRaisesThreeRoomsAndPlaysTheLevelMusic() {
		Play.Load("Start");
		Play.Find<StartScreen>().StartLevel();
		Play.Run(2 * Step);
		Assert.True(Player.instance);
		// The pool of 20 projectiles and the three rooms exist before any climbing, so they are
		// made when the level starts.
		Assert.Equal(20, ProjectileManager.instance.projectiles.Count);
		Assert.Equal(3, RoomGenerator.instance.spawnedRooms.Count);
		Assert.True(MusicManager.instance.audioSource.isPlaying);
		Assert.False(TitleMusicPersistant.instance.audioSource.isPlaying);
	}

	[Fact]
	public void PlayerMovesByAxesMouseAndJoystickButNotOffTheBottom() {
		Play.Level();
		Player player = Player.instance;
		MainCamera.instance.locked = true;
		float x = player.transform.position.x;
		Input.SetAxis("Horizontal", 1);
		Host.RunFrame(0.1f);
		// A full Horizontal axis for 0.1 s moves 0.5 units, which puts the player's speed at 5
		// units per second; later steps of this test rely on that rate.
		Assert.Equal(x + 0.5f, player.transform.position.x, 3);
		Assert.True(player.krampusAnimator.GetBool("Moving"));

		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", -1);
		Play.Run(3);
		// Three seconds of pushing down keep the player on screen, held between 10 and 24 pixels
		// from the bottom.
		Assert.InRange(Camera.main.WorldToScreenPoint(player.transform.position).y, 10f, 24f);
		// The camera climbs on until the player is well under the 10-pixel edge; a light push up
		// still moves it.
		MainCamera.instance.locked = false;
		while (Camera.main.WorldToScreenPoint(player.transform.position).y >= 5f) {
			Host.RunFrame(Step);
		}
		float y = player.transform.position.y;
		Input.SetAxis("Vertical", 0.2f);
		Host.RunFrame(Step);
		// An axis of 0.2 at 5 units per second gives 1 unit per second, so one frame moves exactly
		// Step: being under the edge does not block an upward push.
		Assert.Equal(y + Step, player.transform.position.y, 3);
		MainCamera.instance.locked = true;
		Input.SetAxis("Vertical", 0);
		Host.RunFrame(Step);
		Assert.False(player.krampusAnimator.GetBool("Moving"));

		x = player.transform.position.x;
		Input.SetMouseButton(0, true);
		// The mouse is held 3 units right of the player; 0.3 s at 5 units per second gives the
		// 1.5-unit move asserted below.
		Input.mousePosition = Camera.main.WorldToScreenPoint(player.transform.position + new Vector3(3, 0, 0));
		Play.Run(0.3f);
		Assert.Equal(x + 1.5f, player.transform.position.x, 2);

		Play.Find<JoystickToggle>().toggle.isOn = true;
		// The cursor is hidden during the isOn assignment itself, through the Toggle's
		// onValueChanged listeners, before any frame runs.
		Assert.False(Screen.showCursor);
		x = player.transform.position.x;
		CrossPlatformInputManager.SetAxis("Horizontal", -1);
		Play.Run(0.2f);
		CrossPlatformInputManager.SetAxis("Horizontal", 0);
		Assert.True(player.joyStick.activeSelf);
		// The virtual joystick's axis of -1 for 0.2 s moves 1 unit left, the same 5 units per
		// second as the keys.
		Assert.Equal(x - 1f, player.transform.position.x, 2);

		Application.LoadLevel("Level1");
		Play.Run(2 * Step);
		// The joystick choice outlives a reload of Level1: the new Player starts with showJoystick
		// set.
		Assert.True(Player.instance.showJoystick);
	}

	[Fact]
	public void CameraClimbsFasterWhenThePlayerIsHighAndAddsRoomsAsItGoes() {
		Play.Level();
		Transform camera = MainCamera.instance.transform;
		float y = camera.position.y;
		Host.RunFrame(1f);
		float steady = camera.position.y - y;
		Assert.Equal(MainCamera.instance.scrollSpeed, steady, 3);
		Player.instance.transform.position = new Vector3(0, camera.position.y + 3, 0);
		y = camera.position.y;
		Host.RunFrame(1f);
		// With the player 3 units above the camera's centre, the same 1 s frame adds 2.5 units to
		// the steady climb of scrollSpeed.
		Assert.Equal(steady + 2.5f, camera.position.y - y, 3);

		for (int i = 0; i < 8; i ++) {
			Play.Climb();
		}
		// From the three rooms made at level start, eight climbs bring the total made to 11, while
		// only four stay in spawnedRooms and difficulty has reached 1.
		Assert.Equal(11, RoomGenerator.instance.roomsSpawned);
		Assert.Equal(4, RoomGenerator.instance.spawnedRooms.Count);
		Assert.Equal(1, RoomGenerator.instance.difficulty);
	}

	[Fact]
	public void RoomSpawnersFillTheRoomAndGroundIsScattered() {
		Play.Level();
		Room field = RoomGenerator.instance.spawnedRooms[2];
		Assert.Equal("Snowfield", field.name);
		// FindObjectsOfType searches every active object, so no EnemySpawner or SpawnChance may
		// remain anywhere once rooms are filled.
		Assert.Empty(Object.FindObjectsOfType<EnemySpawner>());
		Assert.Empty(Object.FindObjectsOfType<SpawnChance>());
		Assert.Equal(2, field.GetComponentsInChildren<Enemy>().Count(e => e is EnemyHorizontal || e is EnemyVertical));
		Assert.Single(field.GetComponentsInChildren<SpriteRandomizer>());
		// The count of renderers named detail is allowed to be 4 or 5, both inclusive.
		Assert.InRange(field.GetComponentsInChildren<SpriteRenderer>().Count(r => r.name.StartsWith("detail")), 4, 5);
		SpriteRenderer[] posts = field.GetComponentInChildren<SpriteMultiRandomizer>().spriteRenderers;
		// Assert.Same checks reference equality: the first two post renderers share one sprite
		// object.
		Assert.Same(posts[0].sprite, posts[1].sprite);
	}

	[Fact]
	public void WeaponsOrbitHurtBreakAndSwatAndStaySpaced() {
		Play.Level();
		Player player = Player.instance;
		Weapon weapon = player.weapons[0];
		Assert.Equal(1f, Vector3.Distance(weapon.transform.position, player.weaponAnchor.position), 3);

		Enemy enemy = Play.Spawn(Play.Tiers()[0], weapon.transform.position.x, weapon.transform.position.y);
		Host.RunFrame(Step);
		Assert.True(enemy.dying);
		// An enemy placed on the weapon is hit in the first frame and starts dying, and the hit
		// plays the weapon's sound.
		Assert.True(weapon.audioSource.isPlaying);

		Breakable crate = Play.Room("Hazards", 0).GetComponentInChildren<Breakable>();
		Host.RunFrame(Step);
		crate.transform.position = weapon.transform.position;
		Host.RunFrame(Step);
		Assert.True(crate.broken.gameObject.activeSelf);
		Assert.False(crate.collider2D.enabled);

		Projectile snowball = ProjectileManager.instance.FireProjectile(new ProjectileStats { team = Team.Enemy }, weapon.transform.position, Vector3.down);
		Host.RunFrame(Step);
		// An enemy snowball fired from the weapon's position is swatted within one frame, leaving
		// its object inactive.
		Assert.False(snowball.gameObject.activeSelf);

		GameObject second = (GameObject)Object.Instantiate(((ItemAdder)Play.PowerUps()[3]).itemPrefab);
		player.AddWeapon(second.GetComponent<Weapon>(), Vector3.zero);
		player.ImproveStat(PlayerStat.Attack, 1);
		// After one Attack raise the second weapon's rotateTime is 1.375, and its counter runs
		// half of that, 0.6875, ahead of the first, keeping the two weapons spaced.
		Assert.Equal(1.375f, player.weapons[1].rotateTime, 3);
		Assert.Equal(player.weapons[1].rotateTime / 2, player.weapons[1].rotateCounter - player.weapons[0].rotateCounter, 3);
	}

	[Fact]
	public void ProjectilesHitOnlyTheOtherTeamAndEndByLifeSpanOrAboveTheView() {
		Play.Level();
		Enemy enemy = Play.Spawn(Play.Tiers()[2], 4, 2);
		Host.RunFrame(Step);
		Projectile snowball = ProjectileManager.instance.FireProjectile(new ProjectileStats { team = Team.Enemy }, enemy.transform.position, Vector3.up);
		Projectile coal = ProjectileManager.instance.FireProjectile(Player.instance.projectileStats, enemy.transform.position, Vector3.up);
		// Both shots start on the enemy: the enemy-team snowball passes through it while the
		// player's coal hits and ends.
		Host.RunFrame(Step);
		Assert.True(snowball.gameObject.activeSelf);
		Assert.False(coal.gameObject.activeSelf);
		// This tier starts at 2 health, as the next-but-one test's hits show, so the coal took 1.
		Assert.Equal(1, enemy.health);

		Projectile shortLived = ProjectileManager.instance.FireProjectile(new ProjectileStats { team = Team.Enemy, lifeSpan = 0.5f }, new Vector3(-6, 0, 0), Vector3.right);
		Projectile high = ProjectileManager.instance.FireProjectile(new ProjectileStats { team = Team.Enemy }, new Vector3(-6, Camera.main.transform.position.y + 4.95f, 0), Vector3.up);
		Play.Run(0.4f);
		Assert.True(shortLived.gameObject.activeSelf);
		// The high shot starts 4.95 above the camera's centre and must end within 0.4 s, while the
		// shot with a 0.5 s lifeSpan is still active then and has ended by 0.6 s.
		Assert.False(high.gameObject.activeSelf);
		Play.Run(0.2f);
		Assert.False(shortLived.gameObject.activeSelf);
	}

	[Fact]
	public void EnemiesPatrolFallShootHurtOnContactDieIntoPointsAndDropHealth() {
		Play.Level();
		Player player = Player.instance;
		Enemy[] tiers = Play.Tiers();
		EnemyHorizontal patrol = (EnemyHorizontal)Play.Spawn(tiers[0], -4, 2);
		EnemyThrowVertical thrower = (EnemyThrowVertical)Play.Spawn(tiers[3], 4, 3);
		Play.Run(2.5f);
		// Spawned at x = -4, the patroller must stay within 2.1 units of that point after 2.5 s.
		Assert.InRange(patrol.transform.position.x, -6.1f, -1.9f);
		Assert.True(thrower.transform.position.y < 3);
		// The thrower, spawned at y = 3, has fallen below it, and some flying shot lies left of
		// its x = 4.
		Assert.Contains(Play.Flying(), p => p.transform.position.x < 4);

		float health = player.health;
		patrol.transform.position = player.transform.position;
		Host.RunFrame(Step);
		Assert.Equal(health - 1, player.health);

		int score = ScoreManager.instance.score;
		patrol.Hurt(5);
		Play.Run(0.6f);
		Assert.False(patrol);
		// A destroyed enemy counts as false through Object's bool conversion; its scoreValue is
		// still readable, and the score rose by exactly that amount.
		Assert.Equal(score + patrol.scoreValue, ScoreManager.instance.score);

		Enemy dropper = Play.Spawn(tiers[5], 5, 0);
		// A dropChance of 1 makes the drop certain, so the pickup can be asserted.
		dropper.GetComponent<EnemyHealthDrop>().dropChance = 1;
		Host.RunFrame(Step);
		dropper.Hurt(5);
		Host.RunFrame(Step);
		Assert.NotNull(Play.Find<HealthPickup>());
	}

	[Fact]
	public void HitsLowerHealthFlashWithinAWindowAndDeathWaitsItsTime() {
		Play.Level();
		Enemy snowMan = Play.Spawn(Play.Tiers()[2], -4, 3);
		Host.RunFrame(Step);
		SpriteRenderer sprite = snowMan.GetComponent<SpriteRenderer>();
		Assert.True(snowMan.Hurt(1));
		// A second hit in the same frame falls inside the hit window: Hurt returns false and takes
		// no health, leaving 1.
		Assert.False(snowMan.Hurt(1));
		Assert.Equal(1, snowMan.health);
		Assert.Equal(Color.red, sprite.color);
		Play.Run(0.15f);
		Assert.Equal(Color.white, sprite.color);
		Play.Run(0.4f);
		Assert.Equal(Color.white, sprite.color);

		// 0.55 s after the first hit the window has passed, so this hit counts, takes the last
		// health and sets dying.
		Assert.True(snowMan.Hurt(1));
		Assert.True(snowMan.dying);
		Play.Run(0.4f);
		Assert.True(snowMan);
		Play.Run(0.2f);
		// Death waits between 0.4 and 0.6 s; it adds 10 points to a score that started at 0.
		Assert.False(snowMan);
		Assert.Equal(10, ScoreManager.instance.score);
	}

	[Fact]
	public void PickupsHoverRaiseStatsHealAddWeaponsAndBuddiesAndShowTheirName() {
		Play.Level();
		Player player = Player.instance;
		Vector3 at = player.transform.position;
		var powerUps = Play.PowerUps();
		Collectible speed = Play.Spawn(powerUps[0], 3, 0);
		Play.Run(2 * Step);
		float y = speed.transform.position.y;
		Host.RunFrame(Step);
		// The pickup's height changes between two frames while it waits, so it hovers.
		Assert.NotEqual(y, speed.transform.position.y);
		speed.transform.position = at;
		Host.RunFrame(Step);
		// Collecting raises speed from 5 to 6, plays the pickup's sound and fills the name and
		// effect text.
		Assert.Equal(6f, player.speed);
		Assert.True(speed.audioSource.isPlaying);
		Assert.Equal("Speed Up", PowerUpText.instance.nameText.text);
		Assert.Equal("+1 Speed", PowerUpText.instance.effectText.text);
		Play.Run(3.1f);
		Assert.False(PowerUpText.instance.gameObject.activeSelf);

		player.health = 3;
		Play.Spawn(powerUps[2], at.x, at.y);
		Play.Spawn(powerUps[3], at.x, at.y);
		Play.Spawn(powerUps[4], at.x, at.y);
		Play.Run(2 * Step);
		// From health 3, the three pickups together leave 4 health, a second weapon and a CoalBag,
		// and the text shows again.
		Assert.Equal(4f, player.health);
		Assert.Equal(2, player.weapons.Count);
		Assert.NotNull(Play.Find<CoalBag>());
		Assert.True(PowerUpText.instance.gameObject.activeSelf);
	}

	[Fact]
	public void BratFleesAndWhenHitRaisesTheMultiplierAndOpensTheBasket() {
		Play.Level();
		Player player = Player.instance;
		Brat brat = Play.Template("Snowfield").GetComponentInChildren<Brat>();
		brat = Play.Spawn(brat, player.transform.position.x + 3, player.transform.position.y);
		brat.GetComponent<SpawnChance>().spawnChancePerDifficulty = new float[] { 1 };
		Play.Run(0.2f);
		// Placed 3 units right of the player, the brat moves further right, away from it.
		Assert.True(brat.transform.position.x > player.transform.position.x + 3);
		Assert.True(brat.animator.GetBool("Moving"));

		brat.Hurt(1);
		// The hit raises the multiplier from 1 to 1.1 and the score to 11 at once, without a
		// frame.
		Assert.Equal(1.1f, ScoreManager.instance.mod, 3);
		Assert.Equal(11, ScoreManager.instance.score);
		Play.Run(1.1f);
		Assert.False(brat);
		Assert.True(player.basketAnimator.GetBool("Open"));
	}

	[Fact]
	public void HazardsHurtAndFlickerKillZoneKillsAndEnemiesBreakCrates() {
		Play.Level();
		Player player = Player.instance;
		MainCamera.instance.locked = true;
		Room hazards = Play.Room("Hazards", 0);
		Host.RunFrame(Step);
		EnvironmentalHazards ice = hazards.GetComponentInChildren<EnvironmentalHazards>();
		player.transform.position = ice.transform.position;
		Color tint = ice.spriteRenderer.color;
		bool flicker = false;
		for (int i = 0; i < 30; i ++) {
			Host.RunFrame(Step);
			flicker |= !tint.Equals(ice.spriteRenderer.color);
		}
		Assert.True(flicker);
		// Thirty frames on the ice must change its tint at least once and leave the player at 3
		// health.
		Assert.Equal(3f, player.health);

		player.transform.position = new Vector3(6, 0, 0);
		Play.Run(0.6f);
		player.transform.position = hazards.GetComponentInChildren<DamagePlayerTrigger>().transform.position;
		Play.Run(1f);
		// After 0.6 s away, 1 s on the damage trigger costs 1 health, down to 2.
		Assert.Equal(2f, player.health);

		Breakable crate = hazards.GetComponentInChildren<Breakable>();
		Enemy enemy = Play.Spawn(Play.Tiers()[2], crate.transform.position.x, crate.transform.position.y);
		Enemy fallen = Play.Spawn(Play.Tiers()[2], 0, -6);
		Host.RunFrame(Step);
		Assert.True(crate.dead);
		Assert.False(fallen);
		// An enemy spawned on a crate breaks it and lives, while one placed at y = -6 is destroyed
		// within a frame; the player at y = -6 then starts dying too.
		Assert.True(enemy);

		player.transform.position = new Vector3(0, -6, 0);
		Host.RunFrame(Step);
		Assert.True(player.dying);
	}

	[Fact]
	public void BuddiesFollowAndFireUpwardTheHomingShotHomesAndFollowersTrail() {
		Play.Level();
		MainCamera.instance.locked = true;
		var powerUps = Play.PowerUps();
		Play.Spawn(((ItemAdder)powerUps[4]).itemPrefab, 2, -2);
		GameObject far = Play.Spawn(((ItemAdder)powerUps[5]).itemPrefab, -8, -2);
		Brat target = Play.Spawn(Play.Template("Snowfield").GetComponentInChildren<Brat>(), -6, 2);
		target.GetComponent<SpawnChance>().spawnChancePerDifficulty = new float[] { 1 };
		Play.Run(1f);
		// The item spawned at x = -8 has come within 8 units of the player in 1 s, so it follows;
		// it is then moved to (-2, -2).
		Assert.True(Vector3.Distance(far.transform.position, Player.instance.transform.position) < 8);
		far.transform.position = new Vector3(-2, -2, 0);

		Play.Run(3.5f);
		Assert.Contains(Play.Flying(), p => p.transform.position.x < -2.2f);
		// A shot left of -2.2 comes from the moved item turning toward the brat at x = -6; a shot
		// at exactly x = 2 above y = -1 comes from the buddy at (2, -2) firing straight up.
		Assert.Contains(Play.Flying(), p => p.transform.position.x == 2 && p.transform.position.y > -1);
		// The item's homing does not switch on homing in the player's own projectileStats.
		Assert.False(Player.instance.projectileStats.homing);

		SnowWorm worm = Play.Room("SnowWormRoom", 0).GetComponentInChildren<SnowWorm>();
		SnowWormSegment first = worm.GetComponentsInChildren<SnowWormSegment>()[1];
		Host.RunFrame(Step);
		worm.head.position += new Vector3(3, 0, 0);
		float gap = Vector3.Distance(worm.head.position, first.transform.position);
		Play.Run(0.5f);
		// Moving the head 3 units right widens the gap to the first following segment, which
		// narrows within 0.5 s.
		Assert.True(Vector3.Distance(worm.head.position, first.transform.position) < gap);
	}

	[Fact]
	public void ScoreScalesByTheMultiplierAndTheHighScoreIsSavedAndRestored() {
		Play.Level();
		ScoreManager score = ScoreManager.instance;
		Assert.Equal("MULTIPLIER: x1", score.modText.text);
		score.mod = 1.5f;
		score.AddPoints(15);
		Host.RunFrame(Step);
		// 15 points at x1.5 make 22.5; the text shows 22, so the fraction is dropped.
		Assert.Equal("SCORE: 22", score.scoreText.text);
		Assert.Equal("MULTIPLIER: x1.5", score.modText.text);
		Assert.Equal("HIGH SCORE: 22", score.highScoreText.text);
		// The high score shows on screen at once but reaches PlayerPrefs only through
		// SetHighScore.
		Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefsConstants.HighScore));
		score.SetHighScore();

		Application.LoadLevel("Level1");
		Play.Run(2 * Step);
		ScoreManager.instance.AddPoints(10);
		ScoreManager.instance.SetHighScore();
		Assert.Equal(10, PlayerPrefs.GetInt(PlayerPrefsConstants.LastScore));
		// After the reload points count at x1 again, so LastScore is 10, and the saved 22 stays
		// because 10 is lower.
		Assert.Equal(22, PlayerPrefs.GetInt(PlayerPrefsConstants.HighScore));

		for (int i = 0; i < 20; i++) {
			ScoreManager.instance.mod += 0.1f;
		}
		Host.RunFrame(Step);
		// Twenty float additions of 0.1 need not land exactly on 3, yet the text must read x3.
		Assert.Equal("MULTIPLIER: x3", ScoreManager.instance.modText.text);
	}

	[Fact]
	public void HealthBarsFollowThePlayerAndShowOnlyWhileABossLives() {
		Play.Level();
		PlayerHealthBar bar = Play.Find<PlayerHealthBar>();
		Player.instance.Hurt(1);
		Host.RunFrame(Step);
		// Player bars are read from localScale.x: one hit leaves the front at 0.8, and raising
		// Health by 2.5 widens back and front to 1.5.
		Assert.Equal(0.8f, bar.barFront.transform.localScale.x, 3);
		Player.instance.ImproveStat(PlayerStat.Health, 2.5f);
		Host.RunFrame(Step);
		Assert.Equal(1.5f, bar.barBack.transform.localScale.x, 3);
		Assert.Equal(1.5f, bar.barFront.transform.localScale.x, 3);

		Assert.False(BossHealth.instance.gameObject.activeSelf);
		SnowSpikeMiniBoss boss = Play.Room("SnowSpikeRoom", 20).GetComponentInChildren<SnowSpikeMiniBoss>();
		Play.Run(2 * Step);
		boss.Hurt(5);
		Host.RunFrame(Step);
		// The boss bar is hidden until a boss is active, is sized through
		// rectTransform.sizeDelta.x and reads 150 after the 5-point hit.
		Assert.Equal(150f, BossHealth.instance.barFront.rectTransform.sizeDelta.x, 3);
		boss.Die();
		Host.RunFrame(Step);
		Assert.False(BossHealth.instance.gameObject.activeSelf);
	}

	[Fact]
	public void MiniBossesRoamFlashBeforeAVolleyEnrageAndTheWormBlowsUpInTurn() {
		Play.Level();
		MainCamera.instance.locked = true;
		SnowSpikeMiniBoss spike = Play.Room("SnowSpikeRoom", 0).GetComponentInChildren<SnowSpikeMiniBoss>();
		SnowWorm worm = Play.Room("SnowWormRoom", 0).GetComponentInChildren<SnowWorm>();
		SpriteRenderer[] sprites = { spike.GetComponentInChildren<SpriteRenderer>(), worm.GetComponentInChildren<SpriteRenderer>() };
		SnowBallShooter[] shooters = { spike.GetComponentInChildren<SnowBallShooter>(), worm.GetComponentInChildren<SnowBallShooter>() };
		Vector3 start = spike.transform.position;
		// Each boss flashes yellow only in the 2 s before its first volley.
		float[] flash = { -1f, -1f }, volley = { -1f, -1f }, last = { 0f, 0f };
		// Frames run until both bosses have had a volley; time holds the seconds elapsed as the
		// sum of the frames.
		for (float time = Step; volley.Min() < 0f; time += Step) {
			Host.RunFrame(Step);
			for (int i = 0; i < 2; i ++) {
				if (flash[i] < 0f && sprites[i].color.Equals(Color.yellow)) {
					flash[i] = time;
				}
				// A volley is taken as the first frame in which fireCounter is lower than in the
				// frame before.
				if (volley[i] < 0f && shooters[i].fireCounter < last[i]) {
					volley[i] = time;
				}
				last[i] = shooters[i].fireCounter;
			}
		}
		for (int i = 0; i < 2; i ++) {
			Assert.True(flash[i] > 2f);
			// Each flash starts after 2 s and comes 1.7 to 2 s before that boss's first volley.
			Assert.InRange(volley[i] - flash[i], 1.7f, 2f);
		}
		Assert.NotEqual(start, spike.transform.position);
		Play.Run(0.3f);
		Assert.NotEmpty(Play.Flying());
		// Enraged, the spike moves faster and fires more often.
		float fireTime = shooters[0].fireTime;
		spike.Hurt(11);
		// The change takes effect inside the Hurt call, before any frame runs.
		Assert.Equal(5f, spike.speed);
		Assert.True(shooters[0].fireTime < fireTime);

		SnowWormSegment[] segments = worm.GetComponentsInChildren<SnowWormSegment>();
		Host.RunFrame(Step);
		segments[3].Hurt(5);
		// A hit on any segment comes off the worm's shared total, which reads 15 after this 5.
		Assert.Equal(15f, worm.health);
		Play.Run(0.6f);
		segments[0].Hurt(15);
		Play.Run(0.3f);
		Assert.False(segments[1].GetComponent<SpriteRenderer>().enabled);
		Assert.True(segments[3].GetComponent<SpriteRenderer>().enabled);
		Play.Run(0.8f);
		// Once the head takes the final 15, segments go dark in turn: the first by 0.3 s, the
		// third still lit then and dark by 1.1 s, when the worm itself is gone.
		Assert.False(segments[3].GetComponent<SpriteRenderer>().enabled);
		Assert.False(worm);
	}

	[Fact]
	public void SantaChasesWithEachHandSpitsSnowmenHardensAndItsDeathLoadsWin() {
		Play.Level();
		MainCamera.instance.locked = true;
		Player player = Player.instance;
		EnemySanta santa = Play.Room("SantaRoom", 0).GetComponentInChildren<EnemySanta>();
		Host.RunFrame(Step);
		Vector3 right = santa.rightHand.transform.position;
		float headX = santa.head.transform.position.x;
		float reach = Vector3.Distance(santa.leftHand.transform.position, player.transform.position);
		// By 1 s only the left hand has closed on the player and the head has moved sideways; by 4
		// s the right hand has moved too, and by 7 s a snowman has appeared.
		Play.Run(1f);
		Assert.True(Vector3.Distance(santa.leftHand.transform.position, player.transform.position) < reach);
		Assert.Equal(right, santa.rightHand.transform.position);
		Assert.NotEqual(headX, santa.head.transform.position.x);
		Play.Run(3f);
		Assert.NotEqual(right, santa.rightHand.transform.position);
		Play.Run(3f);
		Assert.NotNull(Play.Find<EnemySnowMan>());

		Assert.False(santa.shooters.activeSelf);
		santa.head.Hurt(11);
		Assert.True(santa.shooters.activeSelf);
		Play.Run(0.6f);
		santa.head.Hurt(10);
		// The 11-point hit turns the shooters on at once; the second hit, 0.6 s later, sets
		// defaultColor to the pale red of Color32 (255, 160, 160, 255).
		Assert.Equal((Color)new Color32(255, 160, 160, 255), santa.defaultColor);
		Play.Run(0.6f);
		// The 50 added here and the boss's own 10 make the 60 saved below.
		ScoreManager.instance.AddPoints(50);
		santa.head.Hurt(9);
		Play.Run(1.1f);
		Assert.Equal("Win", Application.loadedLevelName);
		// The saved scores include the boss's own points.
		Assert.Equal(60, PlayerPrefs.GetInt(PlayerPrefsConstants.LastScore));
		Assert.Equal(60, PlayerPrefs.GetInt(PlayerPrefsConstants.HighScore));
	}

	[Fact]
	public void DeathStopsTheCameraShowsTheScoreAndCachesThenShowsAnAd() {
		// Showing and closing any interstitial already cached means the later hasInterstitial
		// check must see one cached during this run.
		if (Chartboost.hasInterstitial(CBLocation.Default)) {
			Chartboost.showInterstitial(CBLocation.Default);
			Chartboost.closeInterstitial();
		}
		Play.Level();
		ScoreManager.instance.AddPoints(30);
		Player.instance.Die();
		Assert.Equal(0f, MainCamera.instance.scrollSpeed);
		Play.Run(1.1f);
		Host.RunFrame(Step);
		Assert.Equal("Death", Application.loadedLevelName);
		// Death zeroes scrollSpeed at once; 1.1 s and one more frame later the Death scene is
		// loaded and shows the 30 points.
		Assert.Equal("SCORE: 30", Play.Find<SetTextScore>().text.text);
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default));

		Play.Find<Death>().StartLevel();
		Play.Run(2 * Step);
		Player.instance.Die();
		Play.Run(1.1f);
		Host.RunFrame(Step);
		Death death = Object.FindObjectsOfType<Death>().Single();
		Assert.False(death.button.gameObject.activeSelf);
		Chartboost.closeInterstitial();
		// After the second death the Death button stays hidden until closeInterstitial is called.
		Assert.True(death.button.gameObject.activeSelf);
		death.StartIntro();
		Host.RunFrame(Step);
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void WinIgnoresClicksFor5SecondsThenCreditsLeadBackToStart() {
		Play.Load("Win");
		Input.SetMouseButton(0, true);
		Play.Run(4.9f);
		Assert.Equal("Win", Application.loadedLevelName);
		Play.Run(0.2f);
		// With the mouse held from the start, Win stays for 4.9 s and gives way to Credits by 5.1
		// s.
		Assert.Equal("Credits", Application.loadedLevelName);
		Play.Find<Credits>().StartNewGame();
		Host.RunFrame(Step);
		Assert.Equal("Start", Application.loadedLevelName);

		Input.SetMouseButton(0, false);
		Application.LoadLevel("Win");
		Play.Run(19.9f);
		Assert.Equal("Win", Application.loadedLevelName);
		Play.Run(0.2f);
		// With no click, Win lasts past 19.9 s and gives way to Credits by 20.1 s.
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void AnimatorAudioPlaysAndStopsThroughItsSourceWithLinearRolloff() {
		Play.Level();
		AnimatorAudio sounds = Play.Room("Hazards", 40).GetComponentInChildren<AnimatorAudio>();
		Host.RunFrame(Step);
		AudioSource source = sounds.audioSource;
		Assert.Same(sounds.GetComponent<AudioSource>(), source);
		Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);
		Assert.Equal(35f, source.maxDistance);
		// StopSound runs first so that isPlaying reflects PlaySound alone, here given an empty new
		// AudioClip.
		sounds.StopSound();
		sounds.PlaySound(new AudioClip());
		Assert.True(source.isPlaying);
		sounds.StopSound();
		Assert.False(source.isPlaying);
	}
}
