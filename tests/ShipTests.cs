using System.Linq;
using UnityEngine;
using Xunit;

public class ShipTests {

	static int Weapons() {
		return Run.Ship().GetComponentsInChildren<Weapon>().Length;
	}

	[Fact]
	public void PowerupsChargeTheShieldAddABombAndArmTheShip() {
		Run.Game();
		Run.Pickup(PowerupType.Shield);
		Assert.Equal(1, Run.Ship().GetComponent<ShieldHandler>().shieldAmount);
		Run.Pickup(PowerupType.Bomb);
		Assert.Contains("Bombs: 4", Run.Text);
		Run.Pickup(PowerupType.Missiles);
		Assert.Equal(3, Weapons());
		Run.Pickup(PowerupType.Beam);
		Assert.Equal(4, Weapons());
		Run.Pickup(PowerupType.Cannon);
		Assert.Equal(6, Weapons());
	}

	[Fact]
	public void CannonLevelsStopAtThree() {
		Run.Game();
		for (int i = 0; i < 4; i++)
			Run.Pickup(PowerupType.Cannon);
		Assert.All(Run.Ship().GetComponent<PlayerWeapons>().cannons, c => Assert.True(c.gameObject.activeSelf));
		Assert.Equal(7, Weapons());
	}

	[Fact]
	public void AnEnemyMayDropAPowerupWhereItDies() {
		Run.Game();
		GameObject drone = Run.Enemy("Drone", 3, 4);
		drone.GetComponent<Enemy>().enabled = false;
		drone.GetComponent<Enemy>().powerupSpawnChance = 1;
		drone.GetComponent<HealthHandler>().Damage(100);
		Host.Frame();
		Powerup dropped = PowerupHandler.handler.GetComponentsInChildren<Powerup>().Single();
		Assert.Equal(new Vector3(3, 4, 0), dropped.transform.position);
	}

	[Fact]
	public void AShieldChargeAbsorbsAHitThenBreaksWithARing() {
		Run.Game();
		Run.Pickup(PowerupType.Shield);
		Run.Frames(20);
		Run.Enemy("Gunship", -4, 0).GetComponent<Enemy>().enabled = false;
		Run.Frames(60);
		Assert.Equal(1, Run.Health(Run.Ship()));
		Assert.Equal(0, Run.Ship().GetComponent<ShieldHandler>().shieldAmount);
		Assert.Equal(1, WeaponHitHandler.handler.ring.particleCount);
		Run.Frames(90);
		Assert.Equal(0.9f, Run.Health(Run.Ship()), 3);
	}

	// Infinite first, then invulnerability, then a charge fading in, then a charge.
	[Fact]
	public void TheShieldAbsorbsInItsOrder() {
		Run.Game();
		ShieldHandler shield = Run.Ship().GetComponent<ShieldHandler>();
		Assert.False(shield.GetBlockStatus());
		Assert.Equal(1, shield.Damage());

		shield.Increase(1);
		Assert.Equal(0, shield.Damage());
		Assert.Equal(1, shield.shieldAmount);
		Run.Frames(20);
		Assert.Equal(0, shield.Damage());
		Assert.Equal(0, shield.shieldAmount);
		// A second hit in the frame the last charge breaks gets through.
		Assert.Equal(1, shield.Damage());
		Assert.Equal(0, shield.shieldAmount);
		Host.Frame();
		Assert.Equal(1, shield.Damage());

		shield.Invulnerability(2);
		Assert.True(shield.GetBlockStatus());
		Assert.Equal(0, shield.Damage());
		Run.Frames(121);
		Assert.False(shield.GetBlockStatus());

		shield.ToggleInvulnerability();
		Run.Frames(121);
		Assert.Equal(0, shield.Damage());
	}

	[Fact]
	public void HealIsCappedUnlessOverHealingAndHealthNeverDropsBelowZero() {
		Run.Game();
		HealthHandler health = Run.Ship().GetComponent<HealthHandler>();
		health.Damage(50);
		health.Heal(30);
		Assert.Equal(0.8f, health.GetHealthFactor());
		health.Heal(30);
		Assert.Equal(1, health.GetHealthFactor());
		health.Heal(30, true);
		Assert.Equal(1.3f, health.GetHealthFactor());
		health.Damage(-50);
		Assert.Equal(1.3f, health.GetHealthFactor());
		health.Damage(500);
		Assert.Equal(0, health.GetHealthFactor());
		Assert.True(health.GetIsAlive());
		Host.Frame();
		Assert.Contains("Lives: 4", Run.Text);
	}

	[Fact]
	public void ClosestPlayerSkipsShipsOfEarlierGames() {
		Run.Game(twoPlayers: true);
		Run.Game(twoPlayers: true);
		Assert.Equal(new Vector3(-12, -2, 0), Player.GetClosestPlayerPosition(new Vector3(0, -5, 0)));
		Assert.Equal(new Vector3(-12, 2, 0), Player.GetClosestPlayerPosition(new Vector3(0, 5, 0)));
	}

	[Fact]
	public void PublicCallsAnswer() {
		Run.Game();
		Renderer model = Run.Ship().GetComponentInChildren<MeshRenderer>();
		Assert.True(model.IsVisibleFrom(Camera.main));
		Run.Ship().transform.position = new Vector3(0, 0, -20);
		Assert.False(model.IsVisibleFrom(Camera.main));

		ObjectPooler pool = ObjectPooler.Instance;
		GameObject first = pool.GetPooledObject();
		Assert.False(first.activeSelf);
		first.SetActive(true);
		Assert.NotSame(first, pool.GetPooledObject());
		pool.PooledObjects.ForEach(o => o.SetActive(true));
		GameObject grown = pool.GetPooledObject();
		Assert.True(grown.activeSelf);
		Assert.Equal(4, pool.PooledObjects.Count);
		pool.willGrow = false;
		Assert.Null(pool.GetPooledObject());
	}
}
