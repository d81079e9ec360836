using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build's scenes, as the engine would load them from their files: each method creates the
/// objects and references that its scripts read, with blank placeholder sprites and clips. Prefabs
/// sit under an inactive holder, so only their clones run.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Every renderer set up here shares this sprite; wherever a randomizer needs a second,
	/// distinct choice, a new Sprite is made beside it.
	/// </summary>
	static readonly Sprite _blank = new Sprite();

	/// <summary>
	/// Each name is the one passed to LoadLevel and read back from loadedLevelName.
	/// </summary>
	public static void Register() {
		Application.scenes.Add(("Start", Start));
		Application.scenes.Add(("Intro", Intro));
		Application.scenes.Add(("Level1", Level1));
		Application.scenes.Add(("Gameplay", Gameplay));
		Application.scenes.Add(("Death", Death));
		Application.scenes.Add(("Win", Win));
		Application.scenes.Add(("Credits", Credits));
		Application.scenes.Add(("Rooms", Rooms));
		Application.scenes.Add(("MiniBossRooms", MiniBossRooms));
		Application.scenes.Add(("BossRoom", BossRoom));
	}

	static void Start() {
		Camera();
		StartScreen screen = Make("StartScreen").AddComponent<StartScreen>();
		screen.button = Make("StartButton").AddComponent<Button>();
		screen.startText = Text("StartText");
		GameObject music = Make("TitleMusic");
		music.AddComponent<AudioSource>().clip = Clip("title");
		music.AddComponent<TitleMusicPersistant>();
	}

	static void Intro() {
		Camera();
		IntroScroll scroll = Make("IntroText").AddComponent<IntroScroll>();
		scroll.startScreen = scroll.gameObject.AddComponent<StartScreen>();
		scroll.startScreen.startText = Text("LoadingText");
	}

	static void Level1() {
		Make("GamePlayLoader").AddComponent<GamePlayLoader>();
	}

	static void Gameplay() {
		Transform prefabs = Holder("Prefabs");
		GameObject cameraObject = Camera();
		MainCamera mainCamera = cameraObject.AddComponent<MainCamera>();
		// A wide circle whose top sits just below the view.
		GameObject killZone = Make("KillZone", cameraObject.transform, 0, -105.5f);
		// Local y -105.5 plus radius 100 puts the top edge 5.5 below the camera centre. The tests
		// place an enemy and the player at y -6, and both are lost.
		Collider(killZone, 100f, true);
		killZone.AddComponent<KillZone>();

		GameObject playerObject = Make("Player", null, 0, -2);
		playerObject.layer = LayerConstants.Player;
		Collider(playerObject, 0.4f, true);
		playerObject.AddComponent<AudioSource>();
		GameObject krampus = Make("Krampus", playerObject.transform);
		Sprite(krampus);
		Transform anchor = Make("WeaponAnchor", playerObject.transform).transform;
		Weapon(anchor);
		Player player = playerObject.AddComponent<Player>();
		player.weaponAnchor = anchor;
		player.krampusAnimator = krampus.AddComponent<Animator>();
		player.basketAnimator = Make("Basket", playerObject.transform).AddComponent<Animator>();
		player.joyStick = Make("Joystick");
		player.collectSounds = new AudioClip[] { Clip("collect") };
		// The team decides what a shot hits: in the tests this coal hurts an enemy that an
		// enemy-team snowball passes through.
		player.projectileStats.team = Team.Player;
		player.projectileStats.type = ProjectileType.Coal;
		player.projectileStats.speed = 6f;
		mainCamera.player = player;

		ScoreManager score = Make("ScoreManager").AddComponent<ScoreManager>();
		score.scoreText = Text("ScoreText");
		score.highScoreText = Text("HighScoreText");
		score.modText = Text("MultiplierText");

		// This is the one projectile template, kept under the inactive holder. The manager pools
		// clones of it, and the tests count 20 after the level starts.
		GameObject shot = Make("Projectile", prefabs);
		Sprite(shot);
		Collider(shot, 0.5f, true);
		ProjectileManager projectiles = Make("ProjectileManager").AddComponent<ProjectileManager>();
		projectiles.projectilePrefab = shot.AddComponent<Projectile>();
		projectiles.coalSprite = projectiles.snowSprite = projectiles.dartSprite = _blank;
		projectiles.smallIceSpike = projectiles.largeIceSpike = _blank;

		PowerUpText powerUpText = Make("PowerUpText").AddComponent<PowerUpText>();
		powerUpText.nameText = Text("PowerUpName");
		powerUpText.effectText = Text("PowerUpEffect");

		PlayerHealthBar healthBar = Make("PlayerHealthBar").AddComponent<PlayerHealthBar>();
		healthBar.barFront = Bar("PlayerBarFront");
		healthBar.barBack = Bar("PlayerBarBack");
		BossHealth bossHealth = Make("BossHealth").AddComponent<BossHealth>();
		bossHealth.barFront = Bar("BossBarFront");
		bossHealth.barBack = Bar("BossBarBack");

		GameObject music = Make("MusicManager");
		music.AddComponent<AudioSource>().clip = Clip("level");
		music.AddComponent<MusicManager>().bossMusic = Clip("boss");

		JoystickToggle joystickToggle = Make("JoystickToggle").AddComponent<JoystickToggle>();
		joystickToggle.player = player;
		joystickToggle.toggle = Make("Toggle").AddComponent<Toggle>();
		// The toggle's new value is dropped, since OnToggle takes no argument.
		joystickToggle.toggle.onValueChanged += isOn => joystickToggle.OnToggle();

		RoomGenerator rooms = Make("RoomGenerator").AddComponent<RoomGenerator>();
		rooms.emptyRoomPrefabs.Add(Room("EmptyRoom", prefabs));
	}

	static void Death() {
		Death death = Make("Death").AddComponent<Death>();
		death.button = Make("RetryButton").AddComponent<Button>();
		death.startText = Text("RetryText");
		Make("LastScore").AddComponent<SetTextScore>().text = Text("LastScoreText");
	}

	static void Win() {
		Make("WinScreen").AddComponent<WinScreen>();
	}

	static void Credits() {
		Make("Credits").AddComponent<Credits>();
	}

	/// <summary>
	/// The rooms of every difficulty, with the enemies, pickups and scenery that their spawners
	/// place.
	/// </summary>
	static void Rooms() {
		Transform prefabs = Holder("RoomPrefabs");
		HealthPickup health = Pickup<HealthPickup>("HealthPickup", prefabs);
		EnemyHorizontal dropper = Enemy<EnemyHorizontal>("HealthDropper", prefabs, 2);
		EnemyHealthDrop drop = dropper.gameObject.AddComponent<EnemyHealthDrop>();
		drop.healthPrefab = health;
		drop.dropChance = 0.5f;
		EnemyThrowHorizontal thrower = Enemy<EnemyThrowHorizontal>("EnemyThrowHorizontal", prefabs, 3);
		thrower.range = 4;
		// Order matters: EnemySpawner below reads these by fixed index, and the tests pick enemies
		// by the same indices.
		Enemy[] tiers = {
			Enemy<EnemyHorizontal>("EnemyHorizontal", prefabs, 1), Enemy<EnemyVertical>("EnemyVertical", prefabs, 1),
			Enemy<EnemySnowMan>("EnemySnowMan", prefabs, 2), Enemy<EnemyThrowVertical>("EnemyThrowVertical", prefabs, 2),
			thrower, dropper
		};

		StatUp speed = Pickup<StatUp>("SpeedUp", prefabs);
		speed.statBoost = PlayerStat.Speed;
		speed.statBoostAmount = 1;
		StatUp attack = Pickup<StatUp>("AttackUp", prefabs);
		attack.statBoost = PlayerStat.Attack;
		attack.statBoostAmount = 1;
		// This builds a second weapon template under the holder for the pickup to hand out. It is
		// separate from the player's own weapon, built in Gameplay.
		ItemAdder weapon = Item("WeaponPickup", prefabs, Weapon(prefabs).gameObject, "Candy Cane", "+1 Weapon");
		weapon.itemType = ItemType.Weapon;
		ItemAdder coalBag = Item("CoalBagPickup", prefabs, Buddy<CoalBag>("CoalBag", prefabs), "Coal Bag", "Fires coal");
		// The two bags sit one unit to either side.
		coalBag.localOffset = new Vector3(1, 0, 0);
		ItemAdder homingBag = Item("HomingBagPickup", prefabs, Buddy<HomingCoalBag>("HomingCoalBag", prefabs), "Homing Bag", "Fires homing coal");
		homingBag.localOffset = new Vector3(-1, 0, 0);

		GameObject tree = Make("Tree", prefabs);
		Sprite(tree);
		// Two distinct sprites give the randomizer a real choice.
		tree.AddComponent<SpriteRandomizer>().sprites = new Sprite[] { _blank, new Sprite() };

		Room field = Room("Snowfield", null);
		field.wieght = 2;
		EnemySpawner(field, -2, 1, tiers);
		EnemySpawner(field, 2, 3, tiers);
		GameObject ground = Make("Ground", field.transform);
		Sprite(ground);
		GroundGenerator groundGenerator = ground.AddComponent<GroundGenerator>();
		groundGenerator.sprites.Add(_blank);
		groundGenerator.accentSprites.Add(new Sprite());
		Make("TreeSpawner", field.transform, 3, -2).AddComponent<GenericSpawner>().prefabs.Add(tree);
		PowerUpSpawner powerUps = Make("PowerUpSpawner", field.transform, 0, 2).AddComponent<PowerUpSpawner>();
		// The tests index this list: 0 speed, 2 health, 3 weapon, 4 coal bag, 5 homing bag.
		powerUps.powerUpPrefabs.AddRange(new Collectible[] { speed, attack, health, weapon, coalBag, homingBag });
		powerUps.spawnChance = 0.5f;
		Brat brat = Make("Brat", field.transform, -3, -3).AddComponent<Brat>();
		Body(brat.gameObject, LayerConstants.Brat, false);
		brat.gameObject.AddComponent<SpawnChance>().spawnChancePerDifficulty = new float[] { 0.8f, 0.6f };
		GameObject fence = Make("Fence", field.transform, 0, -4);
		SpriteMultiRandomizer fenceSprites = fence.AddComponent<SpriteMultiRandomizer>();
		// Both posts share one randomizer, and a test checks that they end up with the same
		// sprite.
		fenceSprites.spriteRenderers = new SpriteRenderer[] { Sprite(Make("Post1", fence.transform)), Sprite(Make("Post2", fence.transform, 1, 0)) };
		fenceSprites.sprites = new Sprite[] { _blank, new Sprite() };

		Room hazards = Room("Hazards", null);
		hazards.minDifficulty = 1;
		EnemySpawner(hazards, 0, 3, tiers);
		Breakable breakable = Make("Crate", hazards.transform, 2, 0).AddComponent<Breakable>();
		Collider(breakable.gameObject, 0.5f, false);
		breakable.gameObject.layer = LayerConstants.Breakable;
		breakable.normal = Sprite(Make("Whole", breakable.transform));
		breakable.broken = Sprite(Make("Broken", breakable.transform));
		// The broken look starts hidden. In the tests, breaking shows it and turns the collider
		// off.
		breakable.broken.gameObject.SetActive(false);
		GameObject ice = Make("Ice", hazards.transform, -2, 2);
		Sprite(ice);
		Collider(ice, 1f, true);
		ice.AddComponent<EnvironmentalHazards>();
		GameObject spikes = Make("Spikes", hazards.transform, 3, 3);
		Collider(spikes, 0.5f, true);
		spikes.AddComponent<DamagePlayerTrigger>();
		SnowBallShooter turret = Shooter("Turret", hazards.transform);
		// Shooter places its object at the parent's origin, so the turret is moved afterwards.
		turret.transform.localPosition = new Vector3(-3, -2, 0);
		turret.bursts = 3;
		turret.burstDelay = 0.2f;
		turret.gameObject.AddComponent<AnimatorAudio>();
	}

	static void MiniBossRooms() {
		Room spikeRoom = Room("SnowSpikeRoom", null);
		spikeRoom.miniBossRoom = true;
		// With 20 health, one hit of 11 is enough to enrage it in the tests.
		SnowSpikeMiniBoss spike = Enemy<SnowSpikeMiniBoss>("SnowSpike", spikeRoom.transform, 20);
		spike.transform.localPosition = new Vector3(0, 3, 0);
		spike.ignoreKillZone = spike.detachedFromRoom = true;
		SnowBallShooter spray = Shooter("Spray", spike.transform);
		spray.sprayAndPray = true;
		spray.bursts = 8;
		spray.burstDelay = 0.1f;
		spray.fireTime = 6f;

		Room wormRoom = Room("SnowWormRoom", null);
		wormRoom.miniBossRoom = true;
		SnowWorm worm = Make("SnowWorm", wormRoom.transform, 0, 3).AddComponent<SnowWorm>();
		worm.gameObject.layer = LayerConstants.Enemy;
		// Hits on any segment come off this total: in the tests a 5-point hit on the tail leaves
		// 15.
		worm.health = worm.maxHealth = 20;
		worm.ignoreKillZone = worm.detachedFromRoom = true;
		worm.gameObject.AddComponent<Animator>();
		// The head is made first, so it is the first segment among the worm's children. Each later
		// segment follows the one made before it.
		Transform follow = worm.head = Segment("Head", worm.transform).transform;
		SnowBallShooter spit = Shooter("Spit", follow);
		spit.shootPlayer = true;
		spit.fireTime = 6f;
		for (int i = 1; i <= 3; i ++) {
			// Segments hang from the worm rather than from each other, so a moving head does not
			// carry them. FollowTransform pulls each one after its leader, with minRange 0.8
			// against a starting gap of 1.
			SnowWormSegment segment = Segment("Segment" + i, worm.transform);
			segment.transform.localPosition = new Vector3(0, -i, 0);
			FollowTransform trail = segment.gameObject.AddComponent<FollowTransform>();
			trail.transformToFollow = follow;
			trail.minRange = 0.8f;
			follow = segment.transform;
		}
	}

	static void BossRoom() {
		Transform prefabs = Holder("BossPrefabs");
		Room room = Room("SantaRoom", null);
		room.bossRoom = true;
		EnemySanta santa = Make("Santa", room.transform, 0, 2).AddComponent<EnemySanta>();
		santa.gameObject.layer = LayerConstants.Enemy;
		// 30 in all: in the tests, hits of 11, 10 and 9 enrage it, change its tint and then kill
		// it.
		santa.health = santa.maxHealth = 30;
		santa.ignoreKillZone = true;
		santa.gameObject.AddComponent<AudioSource>();
		santa.attackSound = Clip("spit");
		santa.head = Part("Head", santa.transform, 0, 1.5f);
		santa.leftHand = Part("LeftHand", santa.transform, -3, 0);
		santa.rightHand = Part("RightHand", santa.transform, 3, 0);
		santa.leftHand.gameObject.AddComponent<DamagePlayerTrigger>();
		santa.rightHand.gameObject.AddComponent<DamagePlayerTrigger>();
		santa.shooters = Make("Shooters", santa.transform);
		Shooter("LeftShooter", santa.shooters.transform).shootPlayer = true;
		Shooter("RightShooter", santa.shooters.transform).shootPlayer = true;
		santa.enemySpawnPoint = Make("SpawnPoint", santa.transform, 0, 1).transform;
		// Spat snowmen are cloned from this template, which sits under the inactive boss holder.
		santa.enemies = new Enemy[] { Enemy<EnemySnowMan>("SpatSnowMan", prefabs, 2) };
	}

	/// <summary>
	/// A spawner with one enemy prefab a difficulty, and the health dropper at difficulty 4.
	/// </summary>
	static void EnemySpawner(Room room, float x, float y, Enemy[] tiers) {
		EnemySpawner spawner = Make("EnemySpawner", room.transform, x, y).AddComponent<EnemySpawner>();
		// tiers needs at least six entries. The first two share difficulty 0, so entries 2 to 5 go
		// to difficulties 1 to 4.
		spawner.difficulty0Prefabs.AddRange(new Enemy[] { tiers[0], tiers[1] });
		spawner.difficulty1Prefabs.Add(tiers[2]);
		spawner.difficulty2Prefabs.Add(tiers[3]);
		spawner.difficulty3Prefabs.Add(tiers[4]);
		spawner.difficulty4Prefabs.Add(tiers[5]);
	}

	static T Enemy<T>(string name, Transform parent, float health) where T : Enemy {
		GameObject go = Make(name, parent);
		Body(go, LayerConstants.Enemy, false);
		T enemy = go.AddComponent<T>();
		enemy.health = enemy.maxHealth = health;
		// A dying enemy lingers this long: in the tests it is still there 0.4 s after the killing
		// hit and gone by 0.6 s.
		enemy.deathTime = 0.5f;
		return enemy;
	}

	static SnowWormSegment Segment(string name, Transform worm) {
		GameObject go = Make(name, worm);
		Body(go, LayerConstants.Enemy, false);
		return go.AddComponent<SnowWormSegment>();
	}

	static SantaPart Part(string name, Transform santa, float x, float y) {
		GameObject go = Make(name, santa, x, y);
		Body(go, LayerConstants.Enemy, false);
		return go.AddComponent<SantaPart>();
	}

	/// <summary>
	/// A sprite, a collider and a child animator, on the given layer.
	/// </summary>
	static void Body(GameObject go, int layer, bool trigger) {
		go.layer = layer;
		Sprite(go);
		Collider(go, 0.4f, trigger);
		Make("Animation", go.transform).AddComponent<Animator>();
	}

	static SnowBallShooter Shooter(string name, Transform parent) {
		GameObject go = Make(name, parent);
		go.AddComponent<AudioSource>();
		SnowBallShooter shooter = go.AddComponent<SnowBallShooter>();
		shooter.shootSound = Clip("shoot");
		shooter.direction = Vector3.down;
		return shooter;
	}

	static T Pickup<T>(string name, Transform parent) where T : Collectible {
		GameObject go = Make(name, parent);
		go.layer = LayerConstants.PowerUp;
		Sprite(go);
		T pickup = go.AddComponent<T>();
		// No collider is added here, so T must bring its own CircleCollider2D, as a
		// RequireComponent would. This line therefore has to follow AddComponent<T>.
		go.GetComponent<CircleCollider2D>().isTrigger = true;
		pickup.audioSource = go.AddComponent<AudioSource>();
		pickup.collectAudio = Clip("pickup");
		return pickup;
	}

	static ItemAdder Item(string name, Transform parent, GameObject item, string nameText, string effectText) {
		ItemAdder adder = Pickup<ItemAdder>(name, parent);
		adder.itemPrefab = item;
		adder.nameText = nameText;
		adder.effectText = effectText;
		return adder;
	}

	static GameObject Buddy<T>(string name, Transform parent) where T : MonoBehaviour {
		GameObject go = Make(name, parent);
		Sprite(go);
		go.AddComponent<T>();
		return go;
	}

	static Weapon Weapon(Transform parent) {
		GameObject go = Make("Weapon", parent);
		Sprite(go);
		Collider(go, 0.3f, true);
		go.AddComponent<AudioSource>();
		Weapon weapon = go.AddComponent<Weapon>();
		weapon.hitSound = Clip("hit");
		return weapon;
	}

	static Room Room(string name, Transform parent) {
		return Make(name, parent).AddComponent<Room>();
	}

	static GameObject Camera() {
		GameObject go = Make("Main Camera");
		// Everything else sits at z 0, which puts it 10 units in front of the camera.
		go.transform.position = new Vector3(0, 0, -10);
		go.AddComponent<Camera>();
		return go;
	}

	static Image Bar(string name) {
		Image bar = Make(name).AddComponent<Image>();
		// The full width is 200, so a boss at 15 of 20 health shows 200 × 15 / 20 = 150, as the
		// tests check.
		bar.rectTransform.sizeDelta = new Vector2(200, 20);
		return bar;
	}

	static Text Text(string name) {
		return Make(name).AddComponent<Text>();
	}

	static SpriteRenderer Sprite(GameObject go) {
		SpriteRenderer spriteRenderer = go.AddComponent<SpriteRenderer>();
		spriteRenderer.sprite = _blank;
		return spriteRenderer;
	}

	static CircleCollider2D Collider(GameObject go, float radius, bool trigger) {
		CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = trigger;
		return circle;
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static Transform Holder(string name) {
		GameObject holder = Make(name);
		// The holder is made inactive before anything is parented under it, so its children are
		// never active in the hierarchy.
		holder.SetActive(false);
		return holder.transform;
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x and y end up local to the parent. The other
		// order would keep the world position instead.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}
}
