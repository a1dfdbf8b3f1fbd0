using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void OneOrTwoPlayersArePlaced() {
		Run.Game();
		Assert.Equal(new Vector3(-12, 0, 0), Run.Ship(1).transform.position);
		Assert.False(Run.Ship(2).activeSelf);
		Assert.Equal("Score: 0\nLives: 5\nBombs: 3", Run.Text);

		Run.Game(twoPlayers: true);
		Assert.Equal(new Vector3(-12, 2, 0), Run.Ship(1).transform.position);
		Assert.True(Run.Ship(2).activeSelf);
	}

	[Fact]
	public void ArrowsAndWasdFlyTheShipsInsideTheView() {
		Run.Game(twoPlayers: true);
		Run.Frames(30, KeyCode.RightArrow, KeyCode.S);
		Assert.Equal(-8, Run.Ship(1).transform.position.x, 3);
		Assert.Equal(-6, Run.Ship(2).transform.position.y, 3);
		Run.Frames(200, KeyCode.UpArrow, KeyCode.A);
		// Half the view's height at 16 units, less half the ship's height.
		Assert.Equal(16 * Mathf.Tan(30 * Mathf.Deg2Rad) - 0.3f, Run.Ship(1).transform.position.y, 3);
		Assert.Equal(-(16 * Mathf.Tan(30 * Mathf.Deg2Rad) * 16 / 9f - 0.75f), Run.Ship(2).transform.position.x, 3);
	}

	[Fact]
	public void ShootingFiresFromThePoolAndShotsRetireOffScreen() {
		Run.Game();
		Host.Frame(KeyCode.Return);
		Projectile shot = Run.Shots("Player shots").Single();
		Assert.Equal(new Vector3(-11.2f, 0, 0), shot.transform.position);
		Assert.Single(MuzzleFlashHandler.Instance.GetComponentsInChildren<MuzzleFlash>());
		Assert.Single(AudioHandler.Instance.GetComponentsInChildren<SFX>());
		Run.Frames(34, KeyCode.Return);
		Assert.Equal(3, Run.Shots("Player shots").Length);
		Assert.Equal(-11.2f + 20 * 34 / 60f, shot.transform.position.x, 2);
		Run.Frames(400);
		Assert.True(shot.GetIsReady());
		Assert.Empty(Run.Shots("Player shots"));
	}

	[Fact]
	public void ProjectilesFlyByTheirTrajectory() {
		Run.Game();
		PlayerWeapons weapons = Run.Ship().GetComponent<PlayerWeapons>();
		for (int i = 0; i < 3; i++)
			weapons.UpgradeCannons();
		weapons.UpgradeMissiles();
		GameObject target = Run.Enemy("Drone", 4, -8);
		target.GetComponent<Enemy>().enabled = false;
		Host.Frame(KeyCode.Return);
		Run.Frames(20);
		Assert.All(Run.Shots("Player shots"), s => Assert.Equal(Vector3.right, s.transform.forward));
		// Curving shots turn left at 9 degrees a second; homing missiles turn towards the enemy.
		Assert.All(Run.Shots("Curved shots"), s => Assert.Equal(3, Mathf.Rad2Deg * Mathf.Sin(s.transform.forward.y), 1));
		Assert.All(Run.Shots("Missiles"), s => Assert.True(s.transform.forward.y < -0.3f));
		// Wave shots steer up and down by turns.
		Projectile wave = Run.Shots("Wave shots")[0];
		float highest = 0, lowest = 0;
		for (int i = 0; i < 60; i++) {
			Host.Frame();
			highest = Mathf.Max(highest, wave.transform.forward.y);
			lowest = Mathf.Min(lowest, wave.transform.forward.y);
		}
		Assert.True(highest > 0.5f && lowest < -0.1f);
	}

	[Fact]
	public void BeamDamagesOncePerShotAndStopsAtABarrier() {
		Run.Game();
		Run.Pickup(PowerupType.Beam);
		GameObject drone = Run.Enemy("Drone", -6, 0);
		drone.GetComponent<Enemy>().enabled = false;
		Host.Frame(KeyCode.Return);
		// The beam is spent before the cannon's shot arrives.
		Run.Frames(11);
		Assert.Equal(0.5f, Run.Health(drone));

		drone.SetActive(false);
		// A beam without a weapon type is cut short too.
		Run.Ship().GetComponentInChildren<Beam>().myType = null;
		GameObject warden = Run.Enemy("Warden", -4, 0);
		warden.GetComponent<Enemy>().moveDir = MovementType.Straight;
		Host.Frame(KeyCode.Return);
		Run.Frames(20);
		Assert.Equal(1, Run.Health(warden));
		Assert.True(WeaponHitHandler.handler.barrierHit.particleCount > 0);
	}

	[Fact]
	public void BombKillsEnemiesClearsShotsAndShakesTheCamera() {
		Run.Game();
		GameObject a = Run.Enemy("Drone", -6, 3), b = Run.Enemy("Drone", -6, -3);
		Projectile enemyShot = GameObject.Find("Enemy shots").GetComponentsInChildren<Projectile>(true)[0];
		enemyShot.Fire(a.transform);
		Host.Frame(KeyCode.RightShift);
		Assert.Contains("Bombs: 2", Run.Text);
		Host.Frame();
		Assert.NotEqual(new Vector3(0, 0, -16), Camera.main.transform.position);
		Run.Frames(30);
		Assert.False(a.activeSelf || b.activeSelf);
		Assert.Contains("Score: 200", Run.Text);
		Assert.False(enemyShot.collider.enabled);
	}

	[Fact]
	public void BombNeedsABombAndWaitsForItsCooldown() {
		Run.Game();
		Run.Press(KeyCode.RightShift);
		Run.Press(KeyCode.RightShift);
		Assert.Equal(2, GameController.controller.bombs);
		Run.Frames(15);
		Run.Press(KeyCode.RightShift);
		Assert.Equal(1, GameController.controller.bombs);
		GameController.controller.bombs = 0;
		Run.Frames(20);
		int glow = ExplosionHandler.handler.genericGlow.particleCount;
		Run.Press(KeyCode.RightShift);
		Assert.Equal(0, GameController.controller.bombs);
		Assert.Equal(glow, ExplosionHandler.handler.genericGlow.particleCount);
	}

	[Fact]
	public void WavesComeInFromTheRightAndThePoolReusesRetiredEnemies() {
		Run.Game(waves: true);
		GameObject[] wave = Run.Wave();
		float right = 16 * Mathf.Tan(30 * Mathf.Deg2Rad) * 16 / 9f + 0.75f;
		Assert.All(wave, e => Assert.InRange(e.transform.position.x, right - 0.1f, right));
		Run.Frames(60);
		Assert.All(wave, e => Assert.True(e.transform.position.x < right - 1));
		// The first wave comes from the enemies pooled at the start, and the pool grows only with
		// how many are out at once.
		Assert.All(wave, e => Assert.InRange(EnemyPooler.Instance.Pool.IndexOf(e), 0, 11));
		Run.Frames(3000);
		Assert.InRange(EnemyPooler.Instance.Pool.Count, 12, 40);

		// A retired enemy taken again comes in from beyond the right edge.
		Run.Game();
		GameObject drone = Run.Enemy("Drone", 0, 6);
		while (drone.activeSelf)
			Host.Frame();
		Assert.Same(drone, Run.Enemy("Drone", right + 1, 6));
		Run.Frames(60);
		Assert.True(drone.activeSelf);
	}

	[Fact]
	public void EachLaneTakesOneEnemyAWave() {
		Run.Game();
		Run.Spawner.minSpawn = Run.Spawner.maxSpawn = 5;
		Run.Spawner.enabled = true;
		float[] lanes = Run.Wave().Select(e => e.transform.position.y).OrderBy(y => y).ToArray();
		Assert.Equal(new float[] { -6, -3, 0, 3, 6 }, lanes);

		// A pool that may not grow fills only the lanes it can.
		for (int i = 0; i < 3; i++)
			EnemyPooler.Instance.pooledEnemySettings[i].willGrow = false;
		Run.Frames(250);
		Assert.Equal(12, EnemyPooler.Instance.Pool.Count);
	}

	[Fact]
	public void EnemiesMoveByTheirMovementType() {
		Run.Game();
		GameObject straight = Run.Enemy("Drone", 0, 0), diagonal = Run.Enemy("Drone", 0, 4);
		diagonal.GetComponent<Enemy>().moveDir = MovementType.Diagonal;
		GameObject wave = Run.Enemy("Gunship", 0, -4);
		Run.Frames(15);
		Assert.Equal(new Vector3(-1, 0, 0), straight.transform.position);
		Assert.Equal(new Vector3(-1, 5, 0), diagonal.transform.position);
		Assert.Equal(-0.75f, wave.transform.position.x, 3);
		Assert.NotEqual(-4, wave.transform.position.y, 2);
	}

	[Fact]
	public void EnemiesShootAtTheShip() {
		Run.Game();
		GameObject gunship = Run.Enemy("Gunship", -3, 1);
		gunship.GetComponent<Enemy>().enabled = false;
		Host.Frame();
		Projectile shot = Run.Shots("Enemy shots").Single();
		Assert.Equal("Player", shot.targetTag);
		Run.Frames(60);
		Assert.True(shot.transform.forward.y < 0);
		Run.Frames(60);
		Assert.Equal(0.9f, Run.Health(Run.Ship()), 3);

		gunship.SetActive(false);
		Run.Enemy("Warden", -5, 0).GetComponent<Enemy>().enabled = false;
		Run.Frames(20);
		Assert.Equal(0.8f, Run.Health(Run.Ship()), 3);
	}

	[Fact]
	public void ShotsAndRamsCostHealthAndDeathScores() {
		Run.Game();
		GameObject drone = Run.Enemy("Drone", -7, 0);
		drone.GetComponent<Enemy>().enabled = false;
		Run.Frames(16, KeyCode.Return);
		Assert.Equal(0.5f, Run.Health(drone));
		Assert.True(drone.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].GetColor("_Color").r > 0.5f);
		Run.Frames(20, KeyCode.Return);
		Assert.False(drone.activeSelf);
		Assert.Contains("Score: 100", Run.Text);
		Assert.Equal(2, ExplosionHandler.handler.Main.particleCount);

		Run.Enemy("Drone", -12, 0).GetComponent<Enemy>().enabled = false;
		Host.Frame();
		Assert.Equal(0.8f, Run.Health(Run.Ship()));
	}

	[Fact]
	public void DeathSpendsALifeAndRespawnsShielded() {
		Run.Game();
		GameObject ship = Run.Ship();
		ship.GetComponent<PlayerWeapons>().UpgradeCannons();
		Run.Frames(10, KeyCode.RightArrow);
		ship.GetComponent<HealthHandler>().Damage(100);
		Host.Frame();
		Assert.Contains("Lives: 4", Run.Text);
		Assert.Equal(new Vector3(-12, 0, 0), ship.transform.position);
		Assert.Equal(1, Run.Health(ship));
		Assert.Single(ship.GetComponentsInChildren<Weapon>());
		ship.GetComponent<HealthHandler>().Damage(100);
		Assert.Equal(1, Run.Health(ship));
		Run.Frames(121);
		ship.GetComponent<HealthHandler>().Damage(50);
		Assert.Equal(0.5f, Run.Health(ship));
	}

	[Fact]
	public void GameOverStoresTheScoreAndEnterShowsTheTable() {
		Run.Game();
		Run.LoseLastLife(700);
		Assert.False(Run.Ship().activeSelf);
		Assert.Equal("NEW HIGHSCORE!\nFinal Score: 700\nPress [ENTER] to continue!", Run.Text);
		Assert.True(Camera.main.GetComponent<GrayscaleEffect>().enabled);
		Assert.Equal(0.5f, AudioHandler.Instance.volumeMultiplier);
		Host.Frame(KeyCode.Return);
		Run.Frames(30);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains(" 1st:     700  -  PL1", Run.Text);
	}

	[Fact]
	public void AScoreBelowAFullTableGoesBackToTheMenu() {
		Run.Game();
		for (int i = 0; i < 10; i++)
			HighScores.Instance.SaveNewHighScore("AAA", string.Empty, 100);
		Run.LoseLastLife(0);
		Assert.StartsWith("GAME OVER\nFinal Score: 0", Run.Text);
		Host.Frame(KeyCode.Return);
		Run.Frames(30);
		Assert.Equal(0, Application.loadedLevel);
	}
}
