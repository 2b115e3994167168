// The host's part: the game's two scenes, built in code from the project's classes with the values a
// scene would hold, and blank placeholder art. Prefabs are built inactive, so they do not run.
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
		// Levels are numbered by their place in this list, so clearing it first keeps the
		// preloader at 0 and the main scene at 1 even if Register runs again; Program starts with
		// level 0.
		Host.Levels.Clear ();
		Host.Levels.Add (BuildPreloader);
		Host.Levels.Add (BuildMain);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y, z are relative to the parent, or world
	/// coordinates when parent is null. An object built with active false stays inactive.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float z, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		go.SetActive (active);
		return go;
	}

	static T Add<T> (GameObject go) where T : Component
	{
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// Buttons are found by a ray from the GUI camera that must hit a collider, so every tappable
	/// object gets one of these boxes.
	/// </summary>
	static Collider Box (GameObject go, float x, float y, float z)
	{
		Collider box = go.AddComponent<Collider> ();
		box.size = new Vector3 (x, y, z);
		return box;
	}

	static Camera MakeCamera (string name, Vector3 position, Quaternion rotation, float size)
	{
		GameObject go = Make (name, null, position.x, position.y, position.z);
		go.transform.rotation = rotation;
		Camera cam = Add<Camera> (go);
		cam.orthographicSize = size;
		return cam;
	}

	static void BuildPreloader ()
	{
		// The tag is what Camera.main looks for.
		MakeCamera ("Main Camera", new Vector3 (0, 0, -10), Quaternion.identity, 5).gameObject.tag = "MainCamera";
		Add<PreloaderScreen> (Make ("Preloader", null, 0, 0, 0));
		Add<SpriteRenderer> (Make ("Splash", null, 0, 1.5f, 0));
		// Start and Ixdetro carry only a collider, which is enough for Program's tap: with this
		// camera at z -10 and size 5, Start at y -1.5 maps to screen y (-1.5 / 5 + 1) / 2 = 0.35
		// of the height, at depth 10.
		Box (Make ("Start", null, 0, -1.5f, 0), 3, 1, 1);
		Box (Make ("Ixdetro", null, 0, -3.5f, 0), 3, 1, 1);
	}

	/// <summary>
	/// The Button shares its object with the box collider, so GetComponent on the transform a ray
	/// hits finds it.
	/// </summary>
	static Button MakeButton (string name, Transform parent, float x, float y)
	{
		GameObject go = Make (name, parent, x, y, 0);
		Add<SpriteRenderer> (go);
		Box (go, 1.6f, 0.8f, 0.2f);
		return Add<Button> (go);
	}

	static TextMesh MakeText (string name, Transform parent, float x, float y)
	{
		GameObject go = Make (name, parent, x, y, 0);
		Add<MeshRenderer> (go);
		return Add<TextMesh> (go);
	}

	/// <summary>
	/// The array holds SoundOn first and SoundOff second, both centred on the button.
	/// </summary>
	static Renderer[] MakeMuteButton (Transform parent, float x, float y)
	{
		Transform mute = MakeButton ("Mute", parent, x, y).transform;
		return new Renderer[] { Add<MeshRenderer> (Make ("SoundOn", mute, 0, 0, 0)), Add<MeshRenderer> (Make ("SoundOff", mute, 0, 0, 0)) };
	}

	static RandomThumb MakeThumb (GameObject go)
	{
		Add<SpriteRenderer> (go);
		RandomThumb thumb = Add<RandomThumb> (go);
		// Three named placeholder sprites stand in for the thumbnail art.
		thumb.thumbnailTex = new Sprite[] { new Sprite { name = "Thumb1" }, new Sprite { name = "Thumb2" }, new Sprite { name = "Thumb3" } };
		return thumb;
	}

	static void BuildMain ()
	{
		// Turned 90 degrees about x, the camera looks straight down and its up is world +z. With
		// size 10 it shows z from -5 to 15 and x within 10 times the aspect of 0, so gameplay lies
		// on the x-z plane.
		Camera mainCam = MakeCamera ("Main Camera", new Vector3 (0, 10, 5), Quaternion.Euler (90, 0, 0), 10);
		mainCam.gameObject.tag = "MainCamera";
		AudioListener listener = Add<AudioListener> (mainCam.gameObject);
		// The GUI camera and the GUI root sit at x 100, out of the main camera's view, so its rays
		// pass far from the game objects near x 0.
		Add<GuiController> (MakeCamera ("GUI Camera", new Vector3 (100, 0, -10), Quaternion.identity, 5).gameObject);
		Transform gui = Make ("GUI", null, 100, 0, 0).transform;

		MenuScreen menu = Add<MenuScreen> (Make ("MenuScreen", gui, 0, 0, 0));
		Transform menuObjects = Make ("MenuObjects", menu.transform, 0, 0, 0).transform;
		// Only the menu's objects start active; the gameplay, pause and game-over objects are
		// built inactive.
		menu.screenObjects = new GameObject[] { menuObjects.gameObject };
		menu.randomThumb = MakeThumb (MakeButton ("Random", menuObjects, 0, 1.5f).gameObject);
		MakeButton ("Play", menuObjects, 0, 0);
		menu.muteUI = MakeMuteButton (menuObjects, -2, -1.5f);
		MakeButton ("Ixdetro", menuObjects, 2, -1.5f);
		MakeButton ("Sponsor", menuObjects, 0, -2.7f);
		MakeButton ("Google Play", menuObjects, -2, -4);
		MakeButton ("iTunes", menuObjects, 2, -4);
		GameObject title = Make ("Title", menuObjects, -2.5f, 3.5f, 0);
		Add<MeshFilter> (title);
		Add<MeshRenderer> (title);
		dTextBox titleText = Add<dTextBox> (title);
		// The text box keeps its font and text in private fields, so they are set by reflection as
		// a scene would load them.
		SetField (titleText, "fontFile", PlaceholderFont ());
		SetField (titleText, "text", "ARCADE SHOOTER");

		// The gameplay screen sits 10 units above the GUI camera's view, which covers y -5 to 5.
		GameplayScreen gameplay = Add<GameplayScreen> (Make ("GameplayScreen", gui, 0, 10, 0));
		Transform hud = Make ("GameplayObjects", gameplay.transform, 0, 0, 0, false).transform;
		gameplay.screenObjects = new GameObject[] { hud.gameObject };
		MakeButton ("Pause", hud, 2.3f, 4.4f);
		MakeButton ("Menu", hud, -2.3f, 4.4f);
		gameplay.muteUI = MakeMuteButton (hud, -2.3f, 3.4f);
		MakeButton ("Ixdetro", hud, 2.3f, 3.4f);
		GameObject bar = Make ("HealthBar", gameplay.transform, 0, -4.6f, 0);
		bar.transform.localScale = new Vector3 (4, 0.3f, 1);
		Add<MeshRenderer> (bar);
		gameplay.healthBar = Add<UIProgressBar> (bar);
		gameplay.tutorialObject = new GameObject[] { Make ("Tutorial", gameplay.transform, 0, 0, 0, false) };
		Add<SpriteRenderer> (gameplay.tutorialObject [0]);
		gameplay.waveNumberTextBox = MakeText ("WaveText", gameplay.transform, 0, 7);
		gameplay.waveNumberTextBox.renderer.enabled = false;
		TextMesh score = MakeText ("Score", gameplay.transform, 0, 4.4f);

		PauseScreen pause = Add<PauseScreen> (Make ("PauseScreen", gui, 0, 0, 0));
		// Here the thumbnail is on the pause screen object itself, while the menu puts it on its
		// Random button.
		pause.randomThumb = MakeThumb (pause.gameObject);
		Transform pauseObjects = Make ("PauseObjects", pause.transform, 0, 0, 0, false).transform;
		pause.screenObjects = new GameObject[] { pauseObjects.gameObject };
		MakeButton ("Random", pauseObjects, 0, 2.5f);
		MakeButton ("Resume", pauseObjects, 0, 1);
		MakeButton ("PlayAgain", pauseObjects, 0, 0);
		MakeButton ("Menu", pauseObjects, 0, -1);
		MakeButton ("Ixdetro", pauseObjects, -2, -3);
		MakeButton ("Sponsor", pauseObjects, 2, -3);

		GameOverScreen gameOver = Add<GameOverScreen> (Make ("GameOverScreen", gui, 0, 0, 0));
		Transform overObjects = Make ("GameOverObjects", gameOver.transform, 0, 0, 0, false).transform;
		gameOver.screenObjects = new GameObject[] { overObjects.gameObject };
		gameOver.scoreTxt = MakeText ("FinalScore", overObjects, 0, 3);
		gameOver.highScoreTxt = MakeText ("HighScore", overObjects, 0, 2);
		gameOver.waveCountTxt = MakeText ("WavesCompleted", overObjects, 0, 1);
		MakeButton ("Play", overObjects, 0, -0.5f);
		MakeButton ("Menu", overObjects, -2, -2);
		MakeButton ("Share", overObjects, 2, -2);
		MakeButton ("Ixdetro", overObjects, -2, -3.5f);
		MakeButton ("Sponsor", overObjects, 2, -3.5f);

		GameObject fps = Make ("FPSCounter", null, 0, 0, 0);
		Add<FPS> (fps).fpsText = Add<GUIText> (fps);
		GameObject background = Make ("Background", null, 0, -5, 10);
		Add<MeshRenderer> (background);
		BGScroller scroller = Add<BGScroller> (background);
		scroller.scrollSpeed = -0.25f;
		scroller.tileSizeZ = 30;
		GameObject stars = Make ("Starfield", null, 0, -4, 5);
		Add<MeshRenderer> (stars);
		Add<XLerp> (stars);

		GameObject boundary = Make ("Boundary", null, 0, 0, 5);
		boundary.tag = "Boundary";
		// The box spans x -7 to 7 and z -7 to 17, just beyond both the ship limits and the main
		// camera's z -5 to 15.
		Box (boundary, 14, 2, 24);
		Add<DestroyByBoundary> (boundary);
		// The same limits go to each enemy ship's maneuver and to the player ship; EvasiveManeuver
		// clamps x to -6 through 6 with them.
		Boundary shipBounds = new Boundary { xMin = -6, xMax = 6, zMin = -4, zMax = 8 };

		// One inactive explosion is built and given to every enemy as its explosion.
		GameObject explosion = MakeExplosion ("Explosion");
		// Pooled objects are children at local zero, so they sit at z -50, outside the main
		// camera's view.
		GameObject pool = Make ("PoolManager", null, 0, 0, -50);
		Add<PoolManager> (pool);
		foreach (EnemyType type in Enum.GetValues (typeof(EnemyType))) {
			// Six of each enemy type, the same number MakeWave gives each random wave.
			for (int i = 0; i < 6; i++) {
				MakeEnemy (type, pool.transform, explosion, shipBounds);
			}
		}
		// The arguments are count, Mover speed and damage: enemy bolts get negative speeds, player
		// bolts 20.
		MakeBolts<EnemyBolt> (BoltType.EnemyBolt1, 20, -10, 10, pool.transform);
		MakeBolts<EnemyBolt> (BoltType.EnemyBolt2, 12, -12, 15, pool.transform);
		MakeBolts<PlayerBolt> (BoltType.PlayerBolt1, 12, 20, 6, pool.transform);
		MakeBolts<PlayerBolt> (BoltType.PlayerBolt2, 15, 20, 6, pool.transform);
		MakeBolts<PlayerBolt> (BoltType.PlayerBolt3, 12, 20, 25, pool.transform);
		MakeBolts<PlayerBolt> (BoltType.PlayerBolt4, 24, 20, 6, pool.transform);
		for (int i = 0; i < 2; i++) {
			// Shield pickups carry DefaultWeapon as their weapon value. Two of each kind make
			// eight pickups.
			MakePowerUp (CollectableType.Shield, WeaponType.DefaultWeapon, pool.transform);
			MakePowerUp (CollectableType.Weapon, WeaponType.RapidFire, pool.transform);
			MakePowerUp (CollectableType.Weapon, WeaponType.MegaDamage, pool.transform);
			MakePowerUp (CollectableType.Weapon, WeaponType.SplitFire, pool.transform);
		}

		GameController game = Add<GameController> (Make ("GameController", null, 0, 0, 0));
		// The spawn point is at world z -12, below the main camera's lowest visible z of -5.
		game.playerSpawnPos = Make ("PlayerSpawn", game.transform, 0, 0, -12).transform;
		game.spawnValues = new Vector3 (5, 0, 16);
		game.startWait = 1;
		game.waveWait = 2;
		game.scoreText = score;
		game.playerShips = new GameObject[] { MakePlayerShip (shipBounds) };
		// The fixed wave gives five types and five preset positions, one for each enemy; the
		// random waves pass no positions.
		game.enemyWaves = new Wave[] {
			MakeWave ("FixedWave", game.transform, true, false, 0.75f, new[] { EnemyType.Enemy1, EnemyType.Astroid1, EnemyType.Enemy2, EnemyType.Astroid2, EnemyType.Enemy1 },
				new[] { new Vector2 (-4, 0), new Vector2 (-2, 0), new Vector2 (2, 0), new Vector2 (4, 0), Vector2.zero }),
			MakeWave ("AsteroidWave", game.transform, false, false, 0.5f, new[] { EnemyType.Astroid1, EnemyType.Astroid2, EnemyType.Astroid3 }, null),
			MakeWave ("ShipWave", game.transform, false, true, 0.75f, new[] { EnemyType.Enemy1, EnemyType.Enemy2, EnemyType.Enemy3, EnemyType.Enemy4, EnemyType.Enemy5 }, null)
		};
		Add<CollectableController> (Make ("CollectableController", null, 0, 0, 0)).powerUpCollectClip = new AudioClip ();
		Add<AdmobManager> (Make ("AdmobManager", null, 0, 0, 0));
		Add<FacebookManager> (Make ("FacebookManager", null, 0, 0, 0));
		// MainDirector gets the listener that sits on the main camera.
		Add<MainDirector> (Make ("MainDirector", null, 0, 0, 0)).mainAudioListener = listener;
	}

	static GameObject MakeExplosion (string name)
	{
		GameObject explosion = Make (name, null, 0, 0, 0, false);
		Add<AudioSource> (explosion);
		Add<Done_DestroyByTime> (explosion).lifetime = 2;
		return explosion;
	}

	static GameObject Body (string name, Transform parent, string tag, float size, float speed)
	{
		GameObject go = Make (name, parent, 0, 0, 0);
		go.tag = tag;
		Add<Rigidbody> (go);
		Box (go, size, size, size);
		Add<Mover> (go).speed = speed;
		return go;
	}

	static void MakeEnemy (EnemyType type, Transform pool, GameObject explosion, Boundary bounds)
	{
		// Every EnemyType declared up to Astroid3 counts as an asteroid, so the enum's order
		// decides this: Astroid2 builds an asteroid and Enemy1 a ship.
		bool isAsteroid = type <= EnemyType.Astroid3;
		GameObject go = Body (type.ToString (), pool, "Enemy", 1, -5);
		// A ship does 20 contact damage and an asteroid 10.
		Add<DestroyByContact> (go).collisionDamage = isAsteroid ? 10 : 20;
		EnemyBase enemy;
		if (isAsteroid) {
			Add<RandomRotator> (go).tumble = 5;
			enemy = Add<Astroid> (go);
		} else {
			Add<AudioSource> (go);
			WeaponController weapon = Add<WeaponController> (go);
			// The shot spawn is 0.8 in front along -z, the way an enemy with speed -5 moves.
			weapon.shotSpawn = new Transform[] { Make ("ShotSpawn", go.transform, 0, 0, -0.8f).transform };
			// The types declared before Enemy4 fire EnemyBolt1 and the rest EnemyBolt2, so this
			// also depends on the enum's order.
			weapon.thisBolt = type < EnemyType.Enemy4 ? BoltType.EnemyBolt1 : BoltType.EnemyBolt2;
			weapon.fireRate = 1.5f;
			weapon.delay = 0.5f;
			Add<EvasiveManeuver> (go).boundary = bounds;
			enemy = Add<EnemyShip> (go);
			// Only ships get a score here; asteroids keep Astroid's own value.
			enemy.score = 20;
		}
		enemy.thisType = type;
		enemy.explosion = explosion;
	}

	static void MakeBolts<T> (BoltType type, int count, float speed, float damage, Transform pool) where T : Bolt
	{
		for (int i = 0; i < count; i++) {
			// Each copy is named after its BoltType, so all pooled bolts of one type share a name.
			T bolt = Add<T> (Body (type.ToString (), pool, "Untagged", 0.4f, speed));
			bolt.thisType = type;
			bolt.damage = damage;
		}
	}

	static void MakePowerUp (CollectableType type, WeaponType weapon, Transform pool)
	{
		PowerUps powerUp = Add<PowerUps> (Body (type == CollectableType.Shield ? "Shield" : weapon.ToString (), pool, "PowerUp", 1, -3));
		powerUp.thisType = type;
		powerUp.thisWeapon = weapon;
	}

	static Wave MakeWave (string name, Transform parent, bool isFixed, bool isManeuver, float spawnTime, EnemyType[] types, Vector2[] presetX)
	{
		Wave wave = Add<Wave> (Make (name, parent, 0, 0, 0));
		wave.isFixedWave = isFixed;
		wave.isManeuverEnabled = isManeuver;
		wave.waveSpawnTime = spawnTime;
		// A fixed wave spawns one enemy per listed type, for example five for FixedWave; a random
		// wave spawns 6.
		wave.enemyCount = isFixed ? types.Length : 6;
		wave.waveEnemyType = types;
		wave.presetXPosArray = presetX;
		return wave;
	}

	static GameObject MakePlayerShip (Boundary bounds)
	{
		// The ship is built inactive, and its shield renderer starts disabled.
		GameObject ship = Make ("PlayerShip", null, 0, 0, 0, false);
		ship.tag = "Player";
		Add<Rigidbody> (ship);
		Box (ship, 1, 1, 1);
		PlayerController player = Add<PlayerController> (ship);
		player.speed = 10;
		player.tilt = 4;
		player.playerHealth = 100;
		player.boundary = bounds;
		player.explosion = MakeExplosion ("PlayerExplosion");
		GameObject shield = Make ("Shield", ship.transform, 0, 0, 0);
		player.shieldRenderer = Add<MeshRenderer> (shield);
		player.shieldRenderer.enabled = false;
		player.weaponsArray = new Weapon[] {
			MakeWeapon<Weapon> (ship, WeaponType.DefaultWeapon, BoltType.PlayerBolt1, 0.25f, 0),
			MakeWeapon<RapidFireWeapon> (ship, WeaponType.RapidFire, BoltType.PlayerBolt2, 0.1f, -0.4f, 0.4f),
			MakeWeapon<Weapon> (ship, WeaponType.MegaDamage, BoltType.PlayerBolt3, 0.25f, 0),
			MakeWeapon<Weapon> (ship, WeaponType.SplitFire, BoltType.PlayerBolt4, 0.3f, -15, 0, 15)
		};
		// The first entry, the default weapon, is the one the ship starts with.
		player.currentWeapon = player.weaponsArray [0];
		return ship;
	}

	/// <summary>
	/// One shot spawn per entry: cannons side by side for rapid fire, turned by that many degrees for
	/// split fire.
	/// </summary>
	static Weapon MakeWeapon<T> (GameObject ship, WeaponType type, BoltType bolt, float fireRate, params float[] spawns) where T : Weapon
	{
		GameObject go = Make (type.ToString (), ship.transform, 0, 0, 0);
		Add<AudioSource> (go);
		T weapon = Add<T> (go);
		// Only the DefaultWeapon entry is flagged as the default.
		weapon.isDefaultWeapon = type == WeaponType.DefaultWeapon;
		weapon.thisWeapon = type;
		weapon.thisBolt = bolt;
		weapon.fireRate = fireRate;
		// Each value becomes one spawn at local z 1. Rapid fire's -0.4 and 0.4 give two cannons
		// 0.4 to each side. Split fire's -15, 0 and 15 give three spawns at x 0 turned that many
		// degrees about y. The other weapons pass one 0, which gives a single straight spawn.
		weapon.shotSpawn = Array.ConvertAll (spawns, s => {
			Transform spawn = Make ("ShotSpawn", go.transform, type == WeaponType.RapidFire ? s : 0, 0, 1).transform;
			spawn.localRotation = Quaternion.Euler (0, type == WeaponType.SplitFire ? s : 0, 0);
			return spawn;
		});
		return weapon;
	}

	/// <summary>A blank placeholder font: every capital letter, digit and the space as an 8-unit square.</summary>
	public static TextAsset PlaceholderFont ()
	{
		// dFontParser reads this text: size 8, line height 8, on a 64 by 64 texture, with no
		// kerning lines.
		StringBuilder font = new StringBuilder ("info size=8\ncommon lineHeight=8 scaleW=64 scaleH=64\n");
		string chars = " ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		for (int i = 0; i < chars.Length; i++) {
			// Cells are laid eight to a row. A (i 1) is at x 8, y 0, and 0 (i 27) at x 24, y 24.
			// For A the parser gives uv0 (0.125, 1) and uv1 (0.25, 0.875). All 37 cells fit in the
			// first five rows. Other characters, lowercase among them, are dropped by
			// RemoveUnsupportedCharacters.
			font.AppendFormat ("char id={0} x={1} y={2} width=8 height=8 xoffset=0 yoffset=0 xadvance=8\n", (int)chars [i], i % 8 * 8, i / 8 * 8);
		}
		return new TextAsset (font.ToString ());
	}

	/// <summary>Sets a serialized private field, as a scene holds it.</summary>
	static void SetField (object target, string field, object value)
	{
		// GetField searches only fields declared on the runtime type itself. It returns null for a
		// missing name, and then SetValue throws.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (target, value);
	}
}
