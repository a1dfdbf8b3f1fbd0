using UnityEngine;

/// <summary>
/// Fires the next ready projectile of its type, or its beam, at most once per cooldown.
/// </summary>
public class Weapon : MonoBehaviour {

	public enum ShotSound { EnergyWeapon, Missile, Rocket, Small, Enemy }

	public WeaponType myType;
	public ShotSound shotSound;
	public float cooldown = 0.2f;
	// Enemy weapons fire by themselves whenever the cooldown allows.
	public bool autoFire;

	private float currentCD;
	private Transform myTrans;
	private Beam myBeam;
	private Projectile[] projectiles;

	void Awake() {
		myTrans = transform;
		myBeam = GetComponent<Beam>();
		if (myBeam == null) {
			projectiles = myType.GetComponentsInChildren<Projectile>(true);
		}
	}

	void Update() {
		currentCD = Mathf.Max(currentCD - Time.deltaTime, 0);
		if (autoFire) {
			Shoot();
		}
	}

	public void Shoot() {
		if (currentCD > 0) {
			return;
		}
		currentCD = cooldown;

		// The beam plays its own sound.
		if (myBeam != null) {
			myBeam.Shoot();
			return;
		}

		foreach (Projectile proj in projectiles) {
			if (proj.GetIsReady()) {
				proj.Fire(myTrans);
				MuzzleFlashHandler.Flash(myTrans, myType.colour);
				PlayShotSound();
				return;
			}
		}
	}

	void PlayShotSound() {
		switch (shotSound) {
			case ShotSound.EnergyWeapon:
				AudioHandler.ShootEnergyWeapon(myTrans.position);
				break;
			case ShotSound.Missile:
				AudioHandler.ShootMissile(myTrans.position);
				break;
			case ShotSound.Rocket:
				AudioHandler.ShootRocket(myTrans.position);
				break;
			case ShotSound.Small:
				AudioHandler.ShootSmall(myTrans.position);
				break;
			case ShotSound.Enemy:
				AudioHandler.EnemyShot(myTrans.position);
				break;
		}
	}
}
