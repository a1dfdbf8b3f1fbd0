/*
 * Plays one-shot effects through a pool of child SFX objects and plays looping music on this
 * object's own AudioSource. The static wrappers forward to Instance with a fixed priority number
 * for each clip. PlayAudio hands each request to the first idle SFX and adds a new one when all
 * are busy. The music fades in at start and fades out or in when M is pressed. Instance must be
 * set by Awake before any static call, or that call dereferences null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioHandler : MonoBehaviour {

	public AudioClip energyShot;
	public AudioClip missileShot;
	public AudioClip explosion;
	public AudioClip powerUp;
	public AudioClip hit;
	public AudioClip enemyShot;
	public AudioClip collision;
	public AudioClip shieldHit;
	public AudioClip shieldActivate;
	public AudioClip shieldDeActivate;
	public AudioClip bomb;
	public AudioClip beamShot;
	public AudioClip enemyBeam;
	public AudioClip rocketShot;
	public AudioClip smallEnergy;
	
	public Transform sFXPrefab;
	
	private List<SFX> pooledSFX;
	/// <summary>
	/// This is the target pool size, and SFX children already under this object count toward it. If
	/// there are 32 or more children, the fill loop adds nothing.
	/// </summary>
	private int pooledAmount = 32;
	
	private Transform myTrans;
	public static AudioHandler Instance;
	 
	public float sfxVolume = 1f;
	
	private float volume;
	private float volumeChange;
	public float volumeMultiplier = 1f;
	
	private AudioSource myAudio;
	
	void Awake () {
		// Only the first handler claims Instance. Later ones still build pools, but static calls
		// never reach them.
		if(!Instance)
			Instance = this;
		
		myTrans = transform;
		
		pooledSFX = new List<SFX>();
		
		myAudio = audio;
		
		SFX[] tempSFX = myTrans.GetComponentsInChildren<SFX>();
		
		foreach(SFX sfx in tempSFX) {
			pooledAmount--;
			
			pooledSFX.Add(sfx);
		}

		
		for(int a = 0; a < pooledAmount; a++) {
			AddSFX();
		}
		
		// Volume starts at 0 and rises 0.5 × volumeMultiplier per second. With a multiplier of 1,
		// the music reaches full volume in 2 seconds.
		myAudio.Play();
		volumeChange = 0.5f;
	}
	
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.M)) {
			// M only starts a fade from a resting end. Presses during a fade are ignored, because
			// the volume is then neither exactly full nor exactly 0.
			if(volume == (1f * volumeMultiplier)) {
				volumeChange = -2f;
			} else if(volume == 0) {
				volumeChange = 2f;
			}
		}
		
		if(volumeChange != 0) {
			// At a multiplier of 1, a change of -2 fades from 1 to 0 in 0.5 seconds.
			volume = volume + (volumeChange * volumeMultiplier * Time.deltaTime);
			if(volume <= 0 || volume >= (1f * volumeMultiplier)) {
				volumeChange = 0;
				// Snaps an overshoot back into range, so M can toggle again.
				volume = Mathf.Clamp(volume, 0, 1f * volumeMultiplier);
			}
		}
		
		
		// The music is paused at silence and resumed once volume rises above 0. The new volume is
		// applied from the next frame.
		if(!myAudio.isPlaying) {
			if(volume > 0) {
				myAudio.Play();
			}
		} else {
			if(volume <= 0) {
				myAudio.Pause();
			}
			
			// Volume already reaches volumeMultiplier at the top, so the source gets its square.
			// For example, a multiplier of 0.5 gives 0.25.
			myAudio.volume = volume * volumeMultiplier;
		}
	}
	
	/// <summary>
	/// Requires the prefab to carry an SFX component. Each new player stays in the pool for good,
	/// so the pool only grows.
	/// </summary>
	private SFX AddSFX() {
		Transform newSFX = (Transform)Instantiate(sFXPrefab);
		newSFX.parent = myTrans;
		
		SFX newSFXS = newSFX.GetComponent<SFX>();
		
		pooledSFX.Add(newSFXS);
		
		return newSFXS;
	}
	
	
	/// <summary>
	/// Does a linear scan in pool order. When every player is busy, it adds one more rather than
	/// cutting off a playing sound.
	/// </summary>
	public void PlayAudio(Vector3 position, AudioClip audioClip, int priority = 128, bool compress = true) {
		foreach(SFX sfx in pooledSFX) {
			
			
			if(!sfx.GetIsActive()) {
				sfx.Play(audioClip, position, compress, priority);
				return;
			}
		}
		
		AddSFX().Play(audioClip, position, compress, priority);
	}
	
	
	
	public static void ShootEnergyWeapon(Vector3 position) {
		AudioHandler.Instance.EnergyShot(position);
	}
	
	public void EnergyShot(Vector3 position) {
		PlayAudio(position, energyShot, 25);
	}
	
	public static void ShootMissile(Vector3 position) {
		AudioHandler.Instance.MissileShot(position);
	}
	
	public void MissileShot(Vector3 position) {
		PlayAudio(position, missileShot, 235);
	}
	
	public static void ShootBeam(Vector3 position) {
		AudioHandler.Instance.BeamShot(position);
	}
	
	public void BeamShot(Vector3 position) {
		PlayAudio(position, beamShot, 25);
	}
	

	public static void Explosion(Vector3 position, bool compression = true) {
		AudioHandler.Instance.PlayExplosionSound(position, compression);
	}
	
	public void PlayExplosionSound(Vector3 position, bool compression = true) {
		PlayAudio(position, explosion, 30, compression);
	}
	
	public static void Powerup(Vector3 position) {
		AudioHandler.Instance.PlayPowerupSound(position);
	}
	
	public void PlayPowerupSound(Vector3 position) {
		PlayAudio(position, powerUp, 10);
	}

	
	public static void Hit(Vector3 position) {
		AudioHandler.Instance.PlayHitSound(position);
	}
	
	public void PlayHitSound(Vector3 position) {
		PlayAudio(position, hit, 230);
	}
	
	public static void EnemyShot(Vector3 position) {
		AudioHandler.Instance.PlayEnemyShotSound(position);
	}
	
	public void PlayEnemyShotSound(Vector3 position) {
		PlayAudio(position, enemyShot, 240);
	}
	
	public static void EnemyBeam(Vector3 position) {
		AudioHandler.Instance.PlayEnemyBeamSound(position);
	}
	
	public void PlayEnemyBeamSound(Vector3 position) {
		PlayAudio(position, enemyBeam, 20);
	}
	
	public static void ShootRocket(Vector3 position) {
		AudioHandler.Instance.PlayRocketSound(position);
	}
	
	public void PlayRocketSound(Vector3 position) {
		PlayAudio(position, rocketShot, 25);
	}
	
	
	public static void ShootSmall(Vector3 position) {
		AudioHandler.Instance.PlaySmallShotSound(position);
	}
	
	public void PlaySmallShotSound(Vector3 position) {
		PlayAudio(position, smallEnergy, 40);
	}
	

	public static void Collide(Vector3 position) {
		AudioHandler.Instance.PlayCollideSound(position);
	}
	
	public void PlayCollideSound(Vector3 position) {
		PlayAudio(position, collision, 250);
	}
	
	public static void Bomb(Vector3 position) {
		AudioHandler.Instance.PlayBombSound(position);
	}
	
	public void PlayBombSound(Vector3 position) {
		// Bomb is the only wrapper that passes priority 0 and turns compression off.
		PlayAudio(position, bomb, 0, false);
	}
	
	
	public static void ActivateShield(Vector3 position) {
		AudioHandler.Instance.PlayActivateShieldSound(position);
	}
	
	public void PlayActivateShieldSound(Vector3 position) {
		PlayAudio(position, shieldActivate, 70);
	}
	
	public static void DeActivateShield(Vector3 position) {
		AudioHandler.Instance.PlayDeActivateShieldSound(position);
	}
	
	public void PlayDeActivateShieldSound(Vector3 position) {
		PlayAudio(position, shieldDeActivate, 60);
	}
	
	public static void ShieldHit(Vector3 position) {
		AudioHandler.Instance.PlayShieldHitSound(position);
	}
	
	public void PlayShieldHitSound(Vector3 position) {
		PlayAudio(position, shieldHit, 80);
	}
}
