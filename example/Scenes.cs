// The host's part: the game's scenes as a Unity scene would hold them, built in code. Art and
// sound are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Must run before any scene loads, because it fills the input axes, the resource table and the
	/// scene table that Host.LoadScene reads. Program loads index 0 or a scene by name, so
	/// "TopScroller" resolves to index 3 and builds Game(true).
	/// </summary>
	public static void Register() {
		// Each axis takes its negative key first and its positive key second, so LeftArrow pushes
		// P1Horizontal down and RightArrow pushes it up. A button has only a positive key.
		Host.AddAxis("P1Horizontal", KeyCode.LeftArrow, KeyCode.RightArrow);
		Host.AddAxis("P1Vertical", KeyCode.DownArrow, KeyCode.UpArrow);
		Host.AddButton("P1Shoot", KeyCode.Return);
		Host.AddButton("P1Bomb", KeyCode.RightShift);
		Host.AddAxis("P2Horizontal", KeyCode.A, KeyCode.D);
		Host.AddAxis("P2Vertical", KeyCode.S, KeyCode.W);
		Host.AddButton("P2Shoot", KeyCode.Tab);
		Host.AddButton("P2Bomb", KeyCode.LeftShift);
		// Enemies and their shots share layer 8 and pass through each other.
		Physics.IgnoreLayerCollision(8, 8);

		// HighScores is taken out of every scene as a prefab and registered under the name
		// "HighScores", so it exists at run time only as copies fetched through Resources.
		GameObject highScores = new GameObject("HighScores");
		highScores.AddComponent<HighScores>();
		Host.AddResource("HighScores", Host.Prefab(highScores));

		// These indices are fixed by this table. Scenes 1 and 3 share the Game builder and differ
		// only by its flag.
		Host.AddScene(0, "Menu", Menu);
		Host.AddScene(1, "Game", () => Game(false));
		Host.AddScene(2, "HighScores", HighScoreTable);
		Host.AddScene(3, "TopScroller", () => Game(true));
	}

	/// <summary>
	/// The menu holds a camera, a MenuController with blank art and two ship previews three units
	/// either side of centre, a Settings object, and a PersistentEffects object whose clips are
	/// filled by Clips.
	/// </summary>
	static void Menu() {
		MainCamera();
		GameObject menu = Obj("Menu");
		menu.AddComponent<AudioSource>();
		MenuController controller = menu.AddComponent<MenuController>();
		controller.font = new Font();
		controller.fadeoutOverlay = new Texture2D();
		controller.player1 = Obj("Ship preview 1", menu, new Vector3(-3, 0, 0)).AddComponent<MeshRenderer>();
		controller.player2 = Obj("Ship preview 2", menu, new Vector3(3, 0, 0)).AddComponent<MeshRenderer>();
		Obj("Settings").AddComponent<Settings>();
		GameObject effects = Obj("PersistentEffects");
		effects.AddComponent<AudioSource>();
		Clips(effects.AddComponent<PersistentEffects>());
	}

	/// <summary>
	/// The high score table needs only a camera and the display, with a blank font and overlay.
	/// </summary>
	static void HighScoreTable() {
		MainCamera();
		HighScoreDisplay display = Obj("HighScoreDisplay").AddComponent<HighScoreDisplay>();
		display.font = new Font();
		display.overlay = new Texture2D();
	}

	// The game; the top-scroller is the same scene with its GUI, generators and containers, and
	// a Settings object of its own since it starts without the menu.
	static void Game(bool topScroller) {
		if (topScroller) {
			Obj("Settings").AddComponent<Settings>();
		}
		// The camera carries the shake and the greyscale effect, which starts disabled. Its Flash
		// child sits one unit in front of it.
		GameObject cam = MainCamera();
		cam.AddComponent<CameraShaker>().shakeCurve = Curve(1, 0);
		cam.AddComponent<GrayscaleEffect>().enabled = false;
		Obj("Flash", cam, new Vector3(0, 0, 1)).AddComponent<MeshRenderer>();

		// Each pool owns its shots as children, and every Weapon given that WeaponType draws from
		// the same shots. So cannons 0 to 2 of both ships, six guns in all, share these 60.
		WeaponType shots = Pool("Player shots", new Color(0.3f, 0.8f, 1), 60, TrajectoryType.Straight, "Enemy", 20, 10, false);
		WeaponType curved = Pool("Curved shots", new Color(0.3f, 1, 0.6f), 20, TrajectoryType.Curve, "Enemy", 18, 10, false, 0.05f);
		WeaponType waves = Pool("Wave shots", new Color(0.6f, 0.6f, 1), 20, TrajectoryType.Sine, "Enemy", 18, 10, false, 1);
		WeaponType missiles = Pool("Missiles", new Color(1, 0.6f, 0.2f), 12, TrajectoryType.Homing, "Enemy", 12, 25, true, 0.5f);
		WeaponType enemyShots = Pool("Enemy shots", new Color(1, 0.3f, 0.3f), 30, TrajectoryType.Homing, "Player", 8, 10, false, 0.1f);
		// The beam pool gets no shots; its WeaponType only lends its colour to each Beam.
		WeaponType beamColour = Pool("Beam", new Color(1, 0.3f, 1), 0, TrajectoryType.Straight, "Enemy", 0, 0, false);

		// All the handlers below sit on this one object. The hit and pulse handlers keep the first
		// such instance in a static field during Awake.
		GameObject gc = Obj("GameController", null, Vector3.zero, "GameController");
		gc.AddComponent<AudioSource>();
		GameController controller = gc.AddComponent<GameController>();
		controller.font = new Font();
		controller.fadeOverlay = new Texture2D();
		controller.bombs = 3;
		AudioHandler audio = gc.AddComponent<AudioHandler>();
		Clips(audio);
		GameObject sfx = Obj("SFX");
		sfx.AddComponent<AudioSource>();
		sfx.AddComponent<SFX>();
		// SFX is deactivated before it becomes a prefab. Instantiate copies the inactive flag and
		// wakes only active copies, so each sound copy gets no Awake until it is switched on.
		sfx.SetActive(false);
		audio.sFXPrefab = Host.Prefab(sfx).transform;

		ExplosionHandler explosions = gc.AddComponent<ExplosionHandler>();
		// Each Particles call makes its own child of the controller, so the explosion Ring and the
		// hit ring are two separate systems that share a name.
		explosions.Main = Particles("Main", gc);
		explosions.Core = Particles("Core", gc);
		explosions.Ring = Particles("Ring", gc);
		explosions.Sparks = Particles("Sparks", gc);
		explosions.explosionGlow = Particles("Explosion glow", gc);
		explosions.genericGlow = Particles("Generic glow", gc);
		explosions.superExplosion = Particles("Super explosion", gc);
		explosions.explosionSizeCurve = Curve(0, 1);
		explosions.explosionColourCurve = Curve(1, 0);
		// The damage explosion prefab has a trigger sphere and a Glow child that turns to face the
		// camera; the handler copies it through its transform.
		GameObject blast = Obj("Damage explosion");
		blast.AddComponent<SphereCollider>().isTrigger = true;
		blast.AddComponent<MeshRenderer>();
		blast.AddComponent<Explosion>();
		GameObject glow = Obj("Glow", blast);
		glow.AddComponent<MeshRenderer>();
		glow.AddComponent<FaceCamera>();
		explosions.damageExplosionPrefab = Host.Prefab(blast).transform;

		MuzzleFlashHandler flashes = gc.AddComponent<MuzzleFlashHandler>();
		GameObject flash = Obj("Muzzle flash");
		flash.AddComponent<MeshRenderer>();
		flash.AddComponent<MuzzleFlash>();
		flashes.muzzleFlashPrefab = Host.Prefab(flash).transform;
		flashes.flashOverLifetime = Curve(1, 0);

		WeaponHitHandler hits = gc.AddComponent<WeaponHitHandler>();
		hits.hitFlash = Particles("Hit flash", gc);
		hits.barrierHit = Particles("Barrier hit", gc);
		hits.ring = Particles("Ring", gc);
		// Curve(0, 1, 0) rises to 1 at the halfway point and falls back to 0. Only the first
		// WeaponTypeHandler's curve becomes the static basic pulse.
		gc.AddComponent<WeaponTypeHandler>().pulseCurve = Curve(0, 1, 0);

		PowerupHandler powerups = gc.AddComponent<PowerupHandler>();
		// The order matches PowerupType, so powerupPrefabs[1] is the Bomb powerup that the
		// top-scroller containers can drop.
		powerups.powerupPrefabs = new[] {
			Powerup(PowerupType.Shield, new Color(0.2f, 0.5f, 1)), Powerup(PowerupType.Bomb, new Color(1, 0.2f, 0.2f)),
			Powerup(PowerupType.Missiles, new Color(1, 0.6f, 0.2f)), Powerup(PowerupType.Beam, new Color(1, 0.3f, 1)),
			Powerup(PowerupType.Cannon, new Color(0.3f, 0.8f, 1))
		};

		// Pooled enemies become this object's children, and a ram reads the tag of the root.
		GameObject enemies = Obj("Enemies", null, Vector3.zero, "Enemy");
		// Prefab removes only the objects that exist under it when it is called. The drone, with
		// just its model, is made a prefab at once, while the gunship and warden first get their
		// gun, barrier, tether and beam.
		GameObject drone = Prefab(Enemy("Drone", MovementType.Straight, 20, 4));
		GameObject gunship = Enemy("Gunship", MovementType.Sinusoidal, 40, 3);
		// The gunship's gun sits to its left, turned -90° about y so it points along -x. It fires
		// homing enemy shots by itself at most every 1.5 seconds.
		Gun("Gun", gunship, new Vector3(-0.8f, 0, 0), -90, enemyShots, Weapon.ShotSound.Enemy, 1.5f).autoFire = true;
		GameObject warden = Enemy("Warden", MovementType.Sinusoidal_Rotating, 60, 2);
		// The barrier is tagged Enemy and placed 1.5 units to the warden's left, with a thin box
		// collider 0.3 wide and 2 high.
		GameObject barrier = Obj("Barrier", warden, new Vector3(-1.5f, 0, 0), "Enemy");
		barrier.AddComponent<BoxCollider>().size = new Vector3(0.3f, 2, 1);
		barrier.AddComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(0.4f, 0.8f, 1, 0.5f));
		barrier.AddComponent<Barrier>().curve = Curve(0, 1, 0);
		GameObject tether = Obj("Tether", warden);
		tether.AddComponent<LineRenderer>();
		tether.AddComponent<LineFadeIn>().lineColour = new Color(0.4f, 0.8f, 1);
		GameObject wardenBeam = Obj("Beam mount", warden, new Vector3(-0.8f, 0, 0));
		wardenBeam.transform.localRotation = Quaternion.Euler(0, -90, 0);
		// The warden's beam targets the Player tag and fires by itself at most every 3 seconds.
		Beam(wardenBeam, beamColour, "Player", 3).autoFire = true;
		// One array feeds both the pooler and the spawner, so entry 0 is the drone in each.
		GameObject[] enemyPrefabs = { drone, Prefab(gunship), Prefab(warden) };
		EnemyPooler pooler = enemies.AddComponent<EnemyPooler>();
		// Four of each kind are pooled up front, and each pool may grow past that.
		pooler.pooledEnemySettings = Array.ConvertAll(enemyPrefabs, p => new EnemyPooler.PooledEnemy { enemyPrefab = p, pooledAmount = 4, willGrow = true });
		EnemySpawner spawner = enemies.AddComponent<EnemySpawner>();
		spawner.enemyTypes = Array.ConvertAll(enemyPrefabs, p => p.transform);
		spawner.spawnPositions = new float[] { -6, -3, 0, 3, 6 };
		spawner.spawnCooldown = 2;
		spawner.maxSpawn = 4;

		// Both ships start at x = -12, with player 2 two units lower, and they share the same
		// pools.
		Ship(1, new Vector3(-12, 0, 0), shots, curved, waves, missiles, beamColour, topScroller);
		Ship(2, new Vector3(-12, -2, 0), shots, curved, waves, missiles, beamColour, topScroller);

		GameObject background = Obj("Background", null, new Vector3(0, 0, 15));
		background.transform.localScale = new Vector3(80, 40, 1);
		background.AddComponent<MeshRenderer>();
		background.AddComponent<BackgroundControl>();
		background.AddComponent<TextureScroller>().scrollSpeed = 0.05f;
		GameObject stars = Obj("Star field", null, new Vector3(0, 0, 8));
		stars.transform.localScale = new Vector3(60, 40, 1);
		stars.AddComponent<MeshRenderer>();
		stars.AddComponent<StarField>();
		// The planet hangs under a pivot at (8, 4, 8), and its Rotator turns it about its y axis.
		GameObject planet = Obj("Planet", Obj("Planet pivot", null, new Vector3(8, 4, 8)));
		planet.transform.localScale = Vector3.one * 4;
		planet.AddComponent<MeshRenderer>();
		planet.AddComponent<Planet>();
		planet.AddComponent<Rotator>().rotation = new Vector3(0, 20, 0);
		// One asteroid is live in the scene from the start at (14, -5, 0). The pooler gets a
		// second, separately built asteroid made into a prefab, and keeps three copies of it.
		Asteroid().transform.position = new Vector3(14, -5, 0);
		ObjectPooler asteroids = Obj("Asteroids").AddComponent<ObjectPooler>();
		asteroids.pooledObject = Prefab(Asteroid());
		asteroids.pooledAmount = 3;
		// The warp flash sits at x = -12, where the ships start, and carries a DestroyTimer.
		GameObject warp = Obj("Warp flash", null, new Vector3(-12, 0, 0));
		warp.AddComponent<MeshRenderer>();
		warp.AddComponent<DestroyTimer>();

		if (topScroller) {
			TopScrollerGUI gui = Obj("TopScrollerGUI").AddComponent<TopScrollerGUI>();
			gui.font = new Font();
			gui.textColour = Color.white;
			// Only public fields whose type is exactly Texture are filled; a field declared as
			// Texture2D would stay empty.
			foreach (FieldInfo field in typeof(TopScrollerGUI).GetFields())
				if (field.FieldType == typeof(Texture))
					field.SetValue(gui, new Texture2D());
			GameObject boom = Obj("TopScroller explosion");
			boom.AddComponent<MeshRenderer>();
			TopScrollerExplosion explosion = boom.AddComponent<TopScrollerExplosion>();
			explosion.damage = 50;
			explosion.range = 5;
			Transform[] drops = { Prefab(boom).transform, powerups.powerupPrefabs[1] };
			// Three Neutral containers stand at x = -4, 0 and 4 for i = 0, 1, 2, five units up.
			// Each has 30 health and a drop chance of 1, drawing from the explosion prefab or the
			// Bomb powerup.
			for (int i = 0; i < 3; i++) {
				GameObject container = Obj("Container", null, new Vector3(-4 + 4 * i, 5, 0), "Neutral");
				container.AddComponent<BoxCollider>();
				container.AddComponent<MeshRenderer>();
				HealthHandler health = container.AddComponent<HealthHandler>();
				health.maximumHealth = 30;
				health.shieldColour = Color.white;
				health.hitFlash = Obj("Hit flash", container).AddComponent<MeshRenderer>();
				TopScrollerContainer drop = container.AddComponent<TopScrollerContainer>();
				drop.possibleDrops = drops;
				drop.dropChance = 1;
			}
		}
	}

	/// <summary>
	/// Builds one player ship. The number goes into its name and its PlayerInputHandler, and only
	/// ship 1 gets the plane trail.
	/// </summary>
	static GameObject Ship(int number, Vector3 position, WeaponType shots, WeaponType curved, WeaponType waves, WeaponType missiles, WeaponType beamColour, bool topScroller) {
		GameObject ship = Obj("Player " + number, null, position, "Player");
		ship.AddComponent<PlayerInputHandler>().playerNumber = number;
		ship.AddComponent<MovementHandler>().speed = 8;
		ship.AddComponent<HealthHandler>();
		ShieldHandler shield = ship.AddComponent<ShieldHandler>();
		PlayerWeapons weapons = ship.AddComponent<PlayerWeapons>();
		ship.AddComponent<PlayerController>();
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<BoxCollider>().size = new Vector3(1.5f, 0.6f, 1);
		ship.AddComponent<Animator>();
		// Only in the top-scroller do ships get an energy generator.
		if (topScroller) {
			ship.AddComponent<TopScrollerGenerator>();
		}
		GameObject model = Obj("Model", ship);
		model.AddComponent<MeshRenderer>();
		model.AddComponent<Tilter>().tiltAmount = new Vector3(10, 0, 0);

		GameObject bubble = Obj("Shield", ship);
		bubble.transform.localScale = Vector3.one * 2;
		// The shield bubble is scaled to twice the ship's size, and its collider starts disabled.
		bubble.AddComponent<SphereCollider>().enabled = false;
		bubble.AddComponent<MeshRenderer>();
		shield.shieldTransform = bubble.transform;
		shield.nudgeCurve = Curve(1, 0);
		shield.shieldColour = new Color(0.2f, 0.5f, 1, 0.5f);
		shield.invulnerabilityColour = new Color(1, 1, 1, 0.5f);

		// Cannon i sits at height heights[i]. Cannons 0 to 2 fire the straight shots, 3 and 4 the
		// curved ones, and 5 and 6 the waves. PlayerWeapons receives them in this order.
		float[] heights = { 0, 0.3f, -0.3f, 0.5f, -0.5f, 0.7f, -0.7f };
		weapons.cannons = new Transform[heights.Length];
		for (int i = 0; i < heights.Length; i++) {
			Weapon cannon = Gun("Cannon " + i, ship, new Vector3(0.8f, heights[i], 0), 90, i < 3 ? shots : i < 5 ? curved : waves, Weapon.ShotSound.EnergyWeapon, 0.25f);
			// Only cannon 0 starts active. Inactive objects are skipped when the scene wakes, so
			// cannons 1 to 6 get no Awake then.
			cannon.gameObject.SetActive(i == 0);
			weapons.cannons[i] = cannon.transform;
		}
		weapons.missiles = new Transform[2];
		for (int i = 0; i < 2; i++) {
			// Launcher 0 sits 0.4 above centre and launcher 1 sits 0.4 below; both start switched
			// off.
			Weapon launcher = Gun("Missile launcher " + i, ship, new Vector3(0, i == 0 ? 0.4f : -0.4f, 0), 90, missiles, Weapon.ShotSound.Missile, 0.6f);
			launcher.gameObject.SetActive(false);
			weapons.missiles[i] = launcher.transform;
		}
		GameObject mount = Obj("Beam mount", ship, new Vector3(0.9f, 0, 0));
		mount.transform.localRotation = Quaternion.Euler(0, 90, 0);
		// The player's beam hits Enemy-tagged objects with a 0.3-second cooldown, and its mount
		// starts inactive.
		Beam(mount, beamColour, "Enemy", 0.3f);
		mount.SetActive(false);
		weapons.beam = mount.transform;

		if (number == 1) {
			GameObject trail = Obj("Trail", ship);
			trail.AddComponent<MeshFilter>();
			trail.AddComponent<MeshRenderer>();
			PlaneTrail plane = trail.AddComponent<PlaneTrail>();
			plane.isEmitting = true;
			plane.emitterStart = Obj("Trail start", ship, new Vector3(-0.7f, 0.2f, 0)).transform;
			plane.emitterEnd = Obj("Trail end", ship, new Vector3(-0.7f, -0.2f, 0)).transform;
		}
		return ship;
	}

	/// <summary>
	/// Builds an enemy root tagged Enemy, with movement, health, white shield colour and a 0.2
	/// powerup chance. It stays in the scene unless the caller makes it a prefab.
	/// </summary>
	static GameObject Enemy(string name, MovementType move, int health, float speed) {
		GameObject enemy = Obj(name, null, Vector3.zero, "Enemy");
		Enemy script = enemy.AddComponent<Enemy>();
		script.moveDir = move;
		script.powerupSpawnChance = 0.2f;
		enemy.AddComponent<MovementHandler>().speed = speed;
		HealthHandler healthHandler = enemy.AddComponent<HealthHandler>();
		healthHandler.maximumHealth = health;
		healthHandler.shieldColour = Color.white;
		enemy.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1, 1);
		// The second material is the hit flash.
		Obj("Model", enemy).AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material() };
		return enemy;
	}

	static GameObject Asteroid() {
		// Asteroids are tagged Neutral, have a physics body and a sphere collider, and are scaled
		// up four times.
		GameObject asteroid = Obj("Asteroid", null, Vector3.zero, "Neutral");
		asteroid.AddComponent<Rigidbody>();
		asteroid.AddComponent<SphereCollider>();
		asteroid.AddComponent<MeshRenderer>().material.color = new Color(0.6f, 0.5f, 0.4f);
		asteroid.AddComponent<AsteroidController>();
		asteroid.AddComponent<SpawnRotator>();
		asteroid.transform.localScale = Vector3.one * 4;
		return asteroid;
	}

	static Transform Powerup(PowerupType type, Color colour) {
		// The name comes from the enum value, for example "Bomb powerup". The prefab's transform
		// is what powerupPrefabs holds.
		GameObject obj = Obj(type + " powerup");
		obj.AddComponent<SphereCollider>();
		obj.AddComponent<MeshRenderer>();
		Powerup powerup = obj.AddComponent<Powerup>();
		powerup.myType = type;
		powerup.colour = colour;
		obj.AddComponent<Pulser>().pulseAmount = 0.2f;
		return Prefab(obj).transform;
	}

	// A pool of projectiles under their WeaponType.
	static WeaponType Pool(string name, Color colour, int count, TrajectoryType trajectory, string targetTag, float speed, int damage, bool trail, float turnSpeed = 0.25f) {
		GameObject pool = Obj(name);
		WeaponType type = pool.AddComponent<WeaponType>();
		type.colour = colour;
		// With a count of 0, as for the beam, no shots are made. The default turnSpeed of 0.25
		// applies to the pools that pass none.
		for (int i = 0; i < count; i++) {
			GameObject shot = Obj("Shot", pool);
			shot.transform.localScale = Vector3.one * 0.5f;
			// Shots are inactive from the start, so they wake only when fired.
			shot.SetActive(false);
			shot.AddComponent<SphereCollider>();
			shot.AddComponent<MeshRenderer>();
			shot.AddComponent<TrailRenderer>();
			Projectile projectile = shot.AddComponent<Projectile>();
			projectile.trajectory = trajectory;
			projectile.targetTag = targetTag;
			projectile.speed = speed;
			projectile.damage = damage;
			projectile.turnSpeed = turnSpeed;
			// Only the missiles pass trail = true and get a ProjectileTrail.
			if (trail) {
				shot.AddComponent<ProjectileTrail>();
			}
		}
		return type;
	}

	static Weapon Gun(string name, GameObject parent, Vector3 position, float yaw, WeaponType type, Weapon.ShotSound sound, float cooldown) {
		GameObject gun = Obj(name, parent, position);
		// The yaw turns the gun about y: 90 swings its forward (+z) onto +x for the ships, and -90
		// onto -x for enemy guns.
		gun.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		Weapon weapon = gun.AddComponent<Weapon>();
		weapon.myType = type;
		weapon.shotSound = sound;
		weapon.cooldown = cooldown;
		return weapon;
	}

	static Weapon Beam(GameObject mount, WeaponType colour, string targetTag, float cooldown) {
		GameObject obj = Obj("Beam", mount);
		obj.AddComponent<MeshRenderer>();
		Beam beam = obj.AddComponent<Beam>();
		beam.myType = colour;
		beam.targetTag = targetTag;
		beam.size = 2;
		// The Weapon's myType stays unset. Weapon.Awake finds the Beam on the same object and
		// never reads its type for projectiles, so Shoot goes to the beam.
		Weapon weapon = obj.AddComponent<Weapon>();
		weapon.cooldown = cooldown;
		return weapon;
	}

	static GameObject MainCamera() {
		// It is tagged MainCamera, which is how Camera.main finds it in Unity; Utility's border
		// functions rely on that.
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 0, -16), "MainCamera");
		cam.AddComponent<Camera>();
		return cam;
	}

	static ParticleSystem Particles(string name, GameObject parent) {
		return Obj(name, parent).AddComponent<ParticleSystem>();
	}

	// Every AudioClip field gets a blank clip.
	static void Clips(MonoBehaviour owner) {
		// Each public field whose type is exactly AudioClip gets its own blank clip, found by
		// reflection so no clip needs naming.
		foreach (FieldInfo field in owner.GetType().GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(owner, new AudioClip());
	}

	static AnimationCurve Curve(params float[] values) {
		Keyframe[] keys = new Keyframe[values.Length];
		for (int i = 0; i < values.Length; i++)
			keys[i] = new Keyframe((float)i / (values.Length - 1), values[i]);
		return new AnimationCurve(keys);
	}

	static GameObject Prefab(GameObject obj) {
		return Host.Prefab(obj);
	}

	static GameObject Obj(string name, GameObject parent = null, Vector3 position = default(Vector3), string tag = "Untagged") {
		GameObject obj = new GameObject(name);
		// The tag defaults to Untagged. With no parent, the local position is the world position;
		// with a parent, the rotation is reset so the child takes the parent's rotation.
		obj.tag = tag;
		if (parent != null) {
			obj.transform.parent = parent.transform;
			obj.transform.localRotation = Quaternion.identity;
		}
		obj.transform.localPosition = position;
		return obj;
	}
}
