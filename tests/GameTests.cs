/*
 * Drives the whole program through the Game helper and the simulated host: each test launches from
 * a fresh install, issues tap, move and wait commands, and then checks the console output,
 * PlayerPrefs, found scene objects and the singleton controllers. Timing matters throughout,
 * because the preloader, tutorial, waves, power-ups, shield and game-over screen all act after
 * fixed delays, so the waits are chosen to land just before or just after those moments. The
 * shared console and static state are why the helper's assembly attribute turns off parallel test
 * runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void PreloaderOpensLinksAndLoadsTheGameByItself ()
	{
		// Level 0 runs only one frame, so the preloader's 2.5 s timer starts here; 2.2 s of waits
		// keeps it showing, and the further 0.3 s carries it past 2.5 s into the game.
		Game.Launch (0);
		Game.Do ("tap Ixdetro", "tap Splash", "tap Start", "wait 2.2");
		Assert.Contains ("OpenURL: " + GlobalClass.IxdetroLink, Game.Output);
		Assert.Contains ("OpenURL: " + GlobalClass.SponsorLink, Game.Output);
		Assert.NotNull (GameObject.Find ("Preloader"));
		Game.Do ("wait 0.3");
		Assert.Null (GameObject.Find ("Preloader"));
		Assert.NotNull (GameObject.Find ("Play"));
	}

	[Fact]
	public void FirstLaunchWritesDefaultsAndLaterLaunchesReadThem ()
	{
		Game.Launch ();
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundVolume"));
		// The -1 default tells a missing key apart from the 0 that a first launch is expected to
		// write.
		Assert.Equal (0, PlayerPrefs.GetInt ("PlayCount", -1));
		Assert.NotNull (Game.Get<SpriteRenderer> ("Random").sprite);
		Assert.True (Game.Get<MeshRenderer> ("SoundOn").enabled);

		PlayerPrefs.SetInt ("SoundVolume", 0);
		PlayerPrefs.SetInt ("HighScore", 500);
		PlayerPrefs.SetInt ("PlayCount", 7);
		// Passing false keeps the prefs written above, so this launch reads 0 volume, a high score
		// of 500 and a play count of 7.
		Game.Launch (1, false);
		Assert.Equal (500, MainDirector.GetInstance ().highScore);
		Assert.True (AudioListener.pause);
		Assert.True (Game.Get<MeshRenderer> ("SoundOff").enabled);
		Assert.False (Game.Get<MeshRenderer> ("SoundOn").enabled);
		Game.Do ("tap Play");
		// Each tap on Play adds one to the stored count, so 7 becomes 8.
		Assert.Equal (8, PlayerPrefs.GetInt ("PlayCount"));
	}

	[Fact]
	public void MenuButtonsToggleSoundOpenLinksAndPlay ()
	{
		Game.Launch ();
		Game.Do ("tap Mute");
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundVolume"));
		Assert.True (AudioListener.pause);
		Assert.True (Game.Get<MeshRenderer> ("SoundOff").enabled);
		Assert.False (Game.Get<MeshRenderer> ("SoundOn").enabled);
		Game.Do ("tap Mute");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundVolume"));
		Assert.False (AudioListener.pause);

		// Sponsor and Random both open the sponsor link, which is why it is counted twice while
		// the studio link is counted once.
		Game.Do ("tap Ixdetro", "tap Sponsor", "tap Random", "tap Google Play", "tap iTunes");
		Assert.Equal (1, Game.Count (GlobalClass.IxdetroLink));
		Assert.Equal (2, Game.Count (GlobalClass.SponsorLink));
		Assert.Contains ("OpenURL: https://play.google.com/", Game.Output);
		Assert.Contains ("OpenURL: https://itunes.apple.com/", Game.Output);

		Game.Do ("tap Play");
		Assert.NotNull (PlayerController.GetInstance ());
		Assert.Null (GameObject.Find ("MenuObjects"));
	}

	[Fact]
	public void StartingAGameSpawnsTheShipSlidesTheScreenInAndShowsTheTutorialOnce ()
	{
		Game.Launch ();
		// Score added before the game starts must be cleared by Play, and the last printed line
		// must show the reset.
		GameController.GetInstance ().AddScore (30);
		Game.Do ("tap Play");
		Assert.Equal (1, PlayerPrefs.GetInt ("PlayCount"));
		Assert.Equal (0, GameController.GetInstance ().score);
		Assert.EndsWith ("Score: 0", Game.Output.Trim ());
		Game.Do ("wait 0.4");
		// Within 0.4 s the gameplay screen has slid down to rest at y = 0.
		Assert.Equal (0, GameplayScreen.GetInstance ().transform.localPosition.y, 3);
		Assert.NotNull (GameObject.Find ("Tutorial"));
		Game.Do ("wait 4");
		Assert.Null (GameObject.Find ("Tutorial"));

		// A second game in the same session raises the count to 2 and skips the tutorial.
		Game.Do ("tap Pause", "tap PlayAgain", "wait 0.5");
		Assert.Equal (2, PlayerPrefs.GetInt ("PlayCount"));
		Assert.Null (GameObject.Find ("Tutorial"));
	}

	[Fact]
	public void WavesSpawnEnemiesThatMoveFireAndTumbleWithAPowerUpEverySecondWave ()
	{
		Game.Launch ();
		// The first wave is announced between 0.5 s and 1.5 s after Play, and it uses the
		// FixedWave object.
		Game.Do ("tap Play", "wait 0.5");
		Assert.DoesNotContain ("Wave 1", Game.Output);
		Game.Do ("wait 1");
		Assert.Contains ("WaveText: Wave 1", Game.Output);
		Assert.Same (GameObject.Find ("FixedWave").GetComponent<Wave> (), GameController.GetInstance ().currentWave);

		Game.Do ("wait 0.6");
		// About 2.1 s in, exactly one enemy exists; it is an Enemy1 at x = -4 that has already
		// moved below z = 16.
		EnemyBase first = Game.Active<EnemyBase> (e => true).Single ();
		Assert.Equal (EnemyType.Enemy1, first.thisType);
		Assert.Equal (-4, first.transform.position.x, 3);
		Assert.True (first.transform.position.z < 16);
		Game.Do ("wait 2.6");
		Assert.NotEmpty (Game.Active<EnemyBolt> (b => b.isBoltActive));
		// Asteroids tumble, so their rotation changes between frames 0.1 s apart.
		Astroid rock = Game.Active<Astroid> (a => true).First ();
		Quaternion turned = rock.transform.rotation;
		Game.Do ("wait 0.1");
		Assert.NotEqual (turned.w, rock.transform.rotation.w);

		// Wave 1 brings no power-up; by the second wave exactly one is active, matching one
		// power-up every second wave.
		Assert.Empty (Game.Active<PowerUps> (p => true));
		Game.Do ("wait 3.5");
		Assert.Contains ("WaveText: Wave 2", Game.Output);
		Assert.NotSame (GameObject.Find ("FixedWave").GetComponent<Wave> (), GameController.GetInstance ().currentWave);
		Assert.Single (Game.Active<PowerUps> (p => p.isCollectableActive));

		Wave rocks = GameObject.Find ("AsteroidWave").GetComponent<Wave> ();
		// Starting every idle asteroid from the pool on AsteroidWave uses up that wave's enemy
		// list, so it has no next enemy left.
		foreach (EnemyBase enemy in PoolManager.GetInstance ().enemyArray.Where (e => e is Astroid && !e.isEnemyActive)) {
			GameController.GetInstance ().StartCoroutine (enemy.InitEnemy (rocks));
		}
		Game.Do ("wait 0.04");
		Assert.Null (rocks.GetNextEnemy ());
	}

	[Fact]
	public void TheShipFollowsThePointerWithinItsBoundaryAndShootsEnemiesThatExplode ()
	{
		Game.Launch ();
		Game.Play ();
		PlayerController ship = PlayerController.GetInstance ();
		// Moving the pointer right tilts the ship, so its rotation is no longer the identity (w =
		// 1).
		Game.Do ("move 320 240", "wait 0.1");
		Assert.NotEqual (1, ship.transform.rotation.w, 3);
		Game.Do ("wait 2");
		// After 2 s the ship has stopped at its right boundary, between x = 6 and 6.1, rather than
		// reaching the pointer.
		Assert.InRange (ship.transform.position.x, 6, 6.1f);
		Assert.NotEmpty (Game.Active<PlayerBolt> (b => b.thisType == BoltType.PlayerBolt1));

		Wave wave = GameController.GetInstance ().currentWave;
		// An asteroid placed at x = 6 sits in the ship's line of fire and is destroyed within 1.5
		// s, adding exactly its own score; one at x = -5 is out of that line and survives until it
		// leaves and is pooled at (0, 0, -50).
		EnemyBase target = PoolManager.GetInstance ().GetEnemyTypeFromPool (EnemyType.Astroid3);
		target.presetXPos = 6;
		int score = GameController.GetInstance ().score;
		GameController.GetInstance ().StartCoroutine (target.InitEnemy (wave));
		EnemyBase passer = PoolManager.GetInstance ().GetEnemyTypeFromPool (EnemyType.Astroid2);
		passer.presetXPos = -5;
		GameController.GetInstance ().StartCoroutine (passer.InitEnemy (wave));
		Game.Do ("wait 1.5");
		Assert.False (target.isEnemyActive);
		Assert.Equal (score + target.score, GameController.GetInstance ().score);
		Assert.NotNull (GameObject.Find ("Explosion"));
		Game.Do ("wait 2");
		Assert.Null (GameObject.Find ("Explosion"));
		Assert.True (passer.isEnemyActive);
		Game.Do ("wait 2");
		Assert.False (passer.isEnemyActive);
		Assert.Equal (new Vector3 (0, 0, -50), passer.transform.position);
	}

	[Fact]
	public void DamageLowersTheBarTheShieldBlocksItAndZeroHealthEndsTheGame ()
	{
		Game.Launch ();
		Game.Play ();
		PlayerController ship = PlayerController.GetInstance ();
		GameObject spawn = new GameObject ("Spawn");
		spawn.transform.position = ship.transform.position;
		// An enemy bolt spawned on the ship costs 10 health; the bar is 4 units wide at full
		// health, so 90 gives 3.6.
		PoolManager.GetInstance ().GetBoltTypeFromPool (BoltType.EnemyBolt1).ActivateBolt (spawn.transform);
		Game.Do ("wait 0.1");
		Assert.Equal (90, ship.playerHealth);
		Assert.Equal (3.6f, Game.Get<UIProgressBar> ("HealthBar").transform.localScale.x, 3);
		ship.ApplyDamage (85);
		// At 5 health the bar shows 4 × 0.13 rather than 4 × 0.05.
		Assert.Equal (4 * 0.13f, Game.Get<UIProgressBar> ("HealthBar").transform.localScale.x, 3);

		// With the shield up, 50 damage leaves health at 5; the shield lasts 15 s, so it is off
		// after 15.1 s.
		ship.OnShieldCollected ();
		Assert.True (ship.shieldRenderer.enabled);
		ship.ApplyDamage (50);
		Assert.Equal (5, ship.playerHealth);
		Game.Do ("wait 15.1");
		Assert.False (ship.shieldRenderer.enabled);

		GameController.GetInstance ().AddScore (120);
		ship.ApplyDamage (5);
		Game.Do ("wait 0.1");
		// The Unity overload of == makes a destroyed ship compare equal to null.
		Assert.True (ship == null);
		Assert.NotNull (GameObject.Find ("PlayerExplosion"));
		Assert.Equal (0, Game.Get<UIProgressBar> ("HealthBar").transform.localScale.x, 3);
		Assert.DoesNotContain ("FinalScore", Game.Output);
		// The game-over screen appears 2 s after death and reports the waves completed as one less
		// than the current wave number; the wave number then stays fixed while no game runs.
		int waves = GameController.GetInstance ().waveNumber;
		Game.Do ("wait 2");
		Assert.Contains ("FinalScore: " + GameController.GetInstance ().score, Game.Output);
		Assert.Contains ("HighScore: " + GameController.GetInstance ().score, Game.Output);
		Assert.Contains ("WavesCompleted: " + (waves - 1), Game.Output);
		Assert.Equal (GameController.GetInstance ().score, PlayerPrefs.GetInt ("HighScore"));
		Game.Do ("wait 10");
		Assert.Equal (waves, GameController.GetInstance ().waveNumber);
	}

	[Fact]
	public void WeaponPowerUpsLastThirtySecondsAndANewPickupReplacesTheOld ()
	{
		Game.Launch ();
		Game.Play ();
		PowerUps rapid = PoolManager.GetInstance ().GetWeaponTypeFromPool (WeaponType.RapidFire);
		CollectableController.GetInstance ().StartCoroutine (rapid.InitCollectable ());
		Game.Do ("wait 0.1");
		// The pointer moves to the power-up's screen x near the bottom of the screen so the ship
		// flies through it.
		Game.Do ("move " + Game.OnScreen (rapid.name, Camera.main).x + " 120", "wait 6");
		Assert.Contains ("Power up collected", Game.Output);
		PlayerController ship = PlayerController.GetInstance ();
		Assert.Equal (WeaponType.RapidFire, ship.currentWeapon.thisWeapon);
		// Rapid fire shoots from two cannons, one on each side of the ship, so bolts appear more
		// than 0.2 to the left and right of its x.
		float[] cannons = Game.Active<PlayerBolt> (b => b.thisType == BoltType.PlayerBolt2).Select (b => b.transform.position.x - ship.transform.position.x).ToArray ();
		Assert.Contains (cannons, x => x < -0.2f);
		Assert.Contains (cannons, x => x > 0.2f);

		// Rapid fire has run about 16 s when SplitFire is collected; after 20 more seconds
		// SplitFire is still fitted, so the new pickup restarted the 30 s timer, and it ends 30.1
		// s after pickup.
		Game.Do ("wait 10");
		ship.OnWeaponCollected (WeaponType.SplitFire);
		Game.Do ("wait 20");
		Assert.Equal (WeaponType.SplitFire, ship.currentWeapon.thisWeapon);
		// Split fire sends some bolts sideways, with x velocity below -1.
		Assert.Contains (Game.Active<Rigidbody> (b => b.GetComponent<PlayerBolt> () && b.velocity.x < -1), b => true);
		Game.Do ("wait 10.1");
		Assert.Equal (WeaponType.DefaultWeapon, ship.currentWeapon.thisWeapon);
	}

	[Fact]
	public void PauseStopsTimeAndLeadsBackToTheGameANewGameOrTheMenu ()
	{
		Game.Launch ();
		Game.Play ();
		Game.Do ("tap Pause");
		// Pausing sets time scale to 0, so pointer moves and waits leave the ship in place; the
		// screen shifts to y = 10 while the pause menu's link buttons still work.
		Assert.Equal (0, Time.timeScale);
		Vector3 shipAt = PlayerController.GetInstance ().transform.position;
		Game.Do ("move 300 300", "wait 1", "tap Ixdetro", "tap Sponsor", "tap Random");
		Assert.Equal (shipAt, PlayerController.GetInstance ().transform.position);
		Assert.Equal (10, GameplayScreen.GetInstance ().transform.localPosition.y, 3);
		Assert.Equal (1, Game.Count (GlobalClass.IxdetroLink));
		Assert.Equal (2, Game.Count (GlobalClass.SponsorLink));

		Game.Do ("tap Resume", "wait 0.5");
		Assert.Equal (1, Time.timeScale);
		Assert.NotNull (GameObject.Find ("Pause"));

		PlayerController first = PlayerController.GetInstance ();
		// PlayAgain from pause destroys the old ship, makes a new one, restores time scale and
		// counts a second play.
		Game.Do ("tap Pause", "tap PlayAgain", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.True (first == null);
		Assert.NotNull (PlayerController.GetInstance ());
		Assert.Equal (2, PlayerPrefs.GetInt ("PlayCount"));

		Game.Do ("wait 1.5", "tap Pause", "tap Menu", "wait 0.1");
		Assert.True (PlayerController.GetInstance () == null);
		Assert.Equal (1, Time.timeScale);
		Assert.NotNull (GameObject.Find ("Google Play"));
	}

	[Fact]
	public void GameplayButtonsMuteOpenTheStudioLinkAndLeaveForTheMenu ()
	{
		Game.Launch ();
		Game.Play ();
		Game.Do ("tap Mute", "tap Ixdetro");
		Assert.Equal (0, GlobalClass.SoundVoulme);
		Assert.True (AudioListener.pause);
		Assert.True (Game.Get<MeshRenderer> ("SoundOff").enabled);
		Assert.Contains ("OpenURL: " + GlobalClass.IxdetroLink, Game.Output);

		int waves = GameController.GetInstance ().waveNumber;
		// Leaving for the menu stops the waves, so the wave number does not grow in 10 s, and
		// every pooled enemy is inactive.
		Game.Do ("tap Menu", "wait 10");
		Assert.True (PlayerController.GetInstance () == null);
		Assert.Equal (waves, GameController.GetInstance ().waveNumber);
		Assert.NotNull (GameObject.Find ("Google Play"));
		Assert.Empty (Game.Active<EnemyBase> (e => true));
	}

	[Fact]
	public void GameOverButtonsPlayAgainLeaveForTheMenuAndOpenLinks ()
	{
		Game.Launch ();
		Game.Play ();
		Game.Die ();
		// Play on the game-over screen counts as a second play and gives a new ship after 1.5 s.
		Game.Do ("tap Ixdetro", "tap Sponsor", "tap Play", "wait 1.5");
		Assert.Equal (1, Game.Count (GlobalClass.IxdetroLink));
		Assert.Equal (1, Game.Count (GlobalClass.SponsorLink));
		Assert.Equal (2, PlayerPrefs.GetInt ("PlayCount"));
		Assert.NotNull (PlayerController.GetInstance ());
		Game.Die ();
		Game.Do ("tap Menu");
		Assert.NotNull (GameObject.Find ("Google Play"));
		// Leaving from game over returns to the menu and removes the Share button.
		Assert.Null (GameObject.Find ("Share"));
	}

	[Fact]
	public void SharingAScoreSignsInFirstThenPostsIt ()
	{
		Game.Launch ();
		// The Facebook manager initialises at launch and prints SetInit.
		Assert.True (FacebookManager.GetInstance ().enabled);
		Assert.Contains ("SetInit", Game.Output);
		Game.Play ();
		GameController.GetInstance ().AddScore (70);
		Game.Die ();
		Game.Do ("tap Share");
		// Sharing while signed out logs in first; Unity is hidden and shown once for each of the
		// two steps, time scale is back at 1 afterwards, and the feed post with the score follows
		// the login.
		Assert.Equal (2, Game.Count ("OnHideUnity"));
		Assert.Equal (1, Time.timeScale);
		string post = Game.Output.Substring (Game.Output.IndexOf ("Logged in. ID: "));
		Assert.Contains ("FB.Feed: ", post);
		Assert.Contains ("I got a score of 70 |", post);
	}

	[Fact]
	public void AdsShowTheBannerOnceAnInterstitialAtGameOverAndRateUsOnTheFifthPlayOnly ()
	{
		Game.Launch ();
		Game.Do ("tap Play", "wait 0.5");
		Assert.DoesNotContain ("Ad: banner shown", Game.Output);
		Game.Do ("wait 1");
		// The banner is already showing by 1.5 s, so a second ShowBanner call does not print it
		// again.
		AdmobManager.GetInstance ().ShowBanner ();
		Assert.Equal (1, Game.Count ("Ad: banner shown"));
		Game.Die ();
		// Carriage returns are removed so the two lines match whatever newline the console writes.
		Assert.Contains ("Ad: banner hidden\nAd: interstitial shown", Game.Output.Replace ("\r", ""));
		for (int play = 2; play <= 10; play++) {
			Game.Do ("tap Play", "wait 1.5");
			// The rate-us prompt first appears on the fifth play, and the count stays at 1 through
			// the tenth.
			Assert.Equal (play >= 5 ? 1 : 0, Game.Count ("Ad: rate-us prompt shown"));
			Game.Die ();
		}
		// An empty address still opens a mailto link with the support subject.
		AdmobManager.GetInstance ().SendMail ("");
		Assert.Contains ("OpenURL: mailto:?subject=Support%20Request", Game.Output);
	}

	[Fact]
	public void AScreenActsOnceOnATapOnlyOnTheButtonPressedAndOnlyWhileItReadsInput ()
	{
		Game.Launch ();
		Camera gui = GuiController.GetInstance ().GetGuiCam ();
		Vector3 ixdetro = Game.OnScreen ("Ixdetro", gui), sponsor = Game.OnScreen ("Sponsor", gui);
		// Pressing on one button and releasing over another opens nothing.
		Host.Pointer (ixdetro, true, false);
		Host.Step ();
		Host.Pointer (sponsor, false, true);
		Host.Step ();
		Assert.DoesNotContain ("OpenURL", Game.Output);
		// A press and release on the same button acts once; a second release frame without a new
		// press does nothing.
		Host.Pointer (ixdetro, true, false);
		Host.Step ();
		Host.Pointer (ixdetro, false, true);
		Host.Step ();
		Host.Pointer (ixdetro, false, true);
		Host.Step ();
		Assert.Equal (1, Game.Count ("OpenURL"));

		Game.Do ("tap Play");
		Button mute = null;
		// Steps one frame at a time until the gameplay screen has slid within 0.5 of rest and its
		// Mute button exists.
		while (GameplayScreen.GetInstance ().transform.localPosition.y > 0.5f || mute == null) {
			Host.Step ();
			mute = Game.Get<Button> ("Mute");
		}
		// At that moment the screen does not yet read input: the press leaves the button unscaled
		// and the release leaves the volume at 1.
		Host.Pointer (Game.OnScreen ("Mute", gui), true, false);
		Host.Step ();
		Assert.Equal (mute.initButtonScale, mute.transform.localScale);
		Host.Pointer (Game.OnScreen ("Mute", gui), false, true);
		Host.Step ();
		Assert.Equal (1, GlobalClass.SoundVoulme);
	}

	[Fact]
	public void AManeuveringShipDodgesWithinItsBoundaryUntilItIsPooled ()
	{
		Game.Launch ();
		Game.Play ();
		// EndGame stops the waves so only the test's ship is on screen.
		GameController.GetInstance ().EndGame ();
		EnemyBase ship = PoolManager.GetInstance ().GetEnemyTypeFromPool (EnemyType.Enemy3);
		ship.presetXPos = 5.5f;
		GameController.GetInstance ().StartCoroutine (ship.InitEnemy (GameObject.Find ("ShipWave").GetComponent<Wave> ()));
		float minX = 10, maxX = -10;
		// Over 150 frames an Enemy3 on ShipWave moves left of x = 5 and never past x = 6, while on
		// FixedWave it stays at its preset 5.5.
		for (int i = 0; i < 150; i++) {
			Host.Step ();
			minX = Math.Min (minX, ship.transform.position.x);
			maxX = Math.Max (maxX, ship.transform.position.x);
		}
		Assert.True (minX < 5, "dodged");
		Assert.True (maxX <= 6, "within the boundary");

		ship.DisableEnemy ();
		ship.presetXPos = 5.5f;
		GameController.GetInstance ().StartCoroutine (ship.InitEnemy (GameObject.Find ("FixedWave").GetComponent<Wave> ()));
		Game.Do ("wait 3");
		Assert.Equal (5.5f, ship.transform.position.x, 3);
	}

	[Fact]
	public void GuiFitsTheForcedAspectAndButtonsShrinkWhilePressed ()
	{
		Game.Launch ();
		Camera gui = GuiController.GetInstance ().GetGuiCam ();
		Assert.Equal (GlobalClass.CAM_FORCED_ASPECT, gui.aspect);
		// On the simulated 320 × 480 screen, aspectDiff is 2/3 minus the forced aspect, and the
		// Play button's height grows by 1.5 times that difference.
		Assert.Equal (320f / 480 - GlobalClass.CAM_FORCED_ASPECT, GlobalClass.aspectDiff, 5);
		Button play = Game.Get<Button> ("Play");
		Assert.Equal (1 + 1.5f * GlobalClass.aspectDiff, play.transform.localScale.y, 5);
		Host.Pointer (Game.OnScreen ("Play", gui), true, false);
		Host.Step ();
		// A press shrinks a button to 95% of its starting scale; releasing away from it restores
		// the scale without starting a game.
		Assert.Equal (play.initButtonScale * 0.95f, play.transform.localScale);
		Host.Pointer (Vector3.zero, false, true);
		Host.Step ();
		Assert.Equal (play.initButtonScale, play.transform.localScale);
		Assert.Equal (0, PlayerPrefs.GetInt ("PlayCount"));

		dUtility.SetScale ();
		// For 320 × 480, minScale is 320/480 = 2/3 and the vertical scale is 480/320 = 1.5.
		Assert.Equal (2f / 3, dUtility.minScale, 5);
		Assert.Equal (1.5f, dUtility.scale.y, 5);
		// At index 0 one pixel is 2 × 10 × the main camera's aspect divided by 320 units.
		Assert.Equal (2 * 10 * Camera.main.aspect / 320, dUtility.PixelToUnit (null, 0), 5);
	}

	[Fact]
	public void SceneEffectsCountFramesScrollAndRemoveThemselves ()
	{
		Game.Launch ();
		Game.Do ("wait 0.5");
		// The frame counter reads 50 after half a second.
		Assert.Equal ("50", Game.Get<GUIText> ("FPSCounter").text);
		Transform background = GameObject.Find ("Background").transform;
		float z = background.position.z;
		Game.Do ("wait 1");
		// The background moves 0.25 units per second toward the camera, and over 120 s it stays
		// between z = 10 and 40 instead of moving on.
		Assert.Equal (z - 0.25f, background.position.z, 3);
		Game.Do ("wait 120");
		Assert.InRange (background.position.z, 10f, 40f);
		// The starfield texture scrolls by 0.1 per second of game time.
		Assert.Equal (Time.time * 0.1f, Game.Get<MeshRenderer> ("Starfield").material.mainTextureOffset.y, 3);
	}
}
