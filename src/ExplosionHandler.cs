/*
 * Plays scaled particle bursts for explosions and keeps a pool of damage-explosion objects that
 * are reused across calls. Awake registers the first instance and its curves in static fields. It
 * also takes any child Explosion components into the pool and instantiates more from the prefab
 * until the pool holds four. Start caches each particle system's base start size, which
 * CreateExplosion multiplies by the requested scale on every call. The static Explode and
 * DamageExplosion go through the registered handler, so they need a handler whose Awake and Start
 * have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionHandler : MonoBehaviour {

	public ParticleSystem Main;
	public ParticleSystem Core;
	public ParticleSystem Ring;
	public ParticleSystem Sparks;

	public ParticleSystem explosionGlow;
	public  ParticleSystem genericGlow;
	public  ParticleSystem superExplosion;

	Transform mainTrans;

	public AnimationCurve explosionSizeCurve;
	public AnimationCurve explosionColourCurve;

	float mainScale;
	float coreScale;
	float ringScale;
	float sparkScale;
	float glowScale;

	/// <summary>
	/// Target pool size. Awake subtracts one for each existing child Explosion, so with one child
	/// three more are created, and with six children the count goes negative and none are created.
	/// </summary>
	int pooledAmount = 4;
	Transform myTrans;

	public Transform damageExplosionPrefab;

	public static ExplosionHandler handler;
	public static AnimationCurve sizeCurve;
	public static AnimationCurve colourCurve;

	List<Explosion> pooledExplosions;

	void Awake() {
		if (handler == null) {
			handler = this;
		}
		if (sizeCurve == null) {
			sizeCurve = explosionSizeCurve;
		}
		if (colourCurve == null) {
			colourCurve = explosionColourCurve;
		}
		myTrans = transform;
		pooledExplosions = new List<Explosion>();
		foreach (Explosion explosion in myTrans.GetComponentsInChildren<Explosion>()) {
			pooledAmount--;
			pooledExplosions.Add(explosion);
		}
		for (int i = 0; i < pooledAmount; i++) {
			AddExplosion();
		}
	}

	// Use this for initialization
	void Start () {
		mainTrans = Main.transform;
		// Base sizes are cached once, so each call scales from the original value instead of
		// compounding. A base of 2 with scale 1.5 gives 3 every time.
		mainScale   = Main.startSize;
		coreScale   = Core.startSize;
		ringScale   = Ring.startSize;
		sparkScale  = Sparks.startSize;
		glowScale   = explosionGlow.startSize;
	}

	public static ExplosionHandler GetHandler() {
		return GameObject.FindGameObjectWithTag("GameController").GetComponentInChildren<ExplosionHandler>();
	}
	public static void Explode(Vector3 position, float scale = 1.0f) {
		handler.CreateExplosion(position, scale);
	}
	public void CreateExplosion (Vector3 position, float scale = 1.0f) {
		// Only Main's transform is moved here.
		mainTrans.position  = position;

		AudioHandler.Explosion(position, true);

		Main.startSize = mainScale * scale;
		Main.Emit(2);
		Core.startSize = coreScale * scale;
		Core.Emit(2);
		Ring.startSize = ringScale * scale;
		Ring.Emit(2);

		explosionGlow.startSize = glowScale * scale;
		explosionGlow.Emit(1);

		Sparks.startSize = sparkScale * scale;
		Sparks.Emit(16);
	}

	Explosion AddExplosion() {
		Transform explosion = Object.Instantiate(damageExplosionPrefab) as Transform;
		explosion.gameObject.SetActive(false);
		explosion.parent = myTrans;
		Explosion newExplosion = explosion.GetComponent<Explosion>();
		pooledExplosions.Add(newExplosion);
		return newExplosion;
	}

	public static void DamageExplosion(Vector3 position, float duration = 0.5f, bool screenShake = true) {
		handler.DoDamageExplosion(position, duration, screenShake);
	}
	public void DoDamageExplosion(Vector3 position, float duration = 0.5f, bool screenShake = true) {
		genericGlow.Emit(position, Vector3.zero, 50, duration, Color.white);
		superExplosion.Emit(position, Vector3.zero, 32, duration * 0.5f, Color.white);
		// Takes the first pooled explosion that reports ready. When none is ready, the pool grows
		// by one and the new explosion is used, so the pool never shrinks.
		for (int i = 0; i < pooledExplosions.Count; i++) {
			if (pooledExplosions[i].GetIsReady()) {
				pooledExplosions[i].Activate(position, duration, screenShake);
				return;
			}
		}
		Explosion newExplosion = AddExplosion();
		newExplosion.Activate(position, duration, screenShake);
	}
}
