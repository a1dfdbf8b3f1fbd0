using UnityEngine;

/// <summary>
/// Hit effects, each emitted from its own particle system through the static handler set in Awake.
/// </summary>
public class WeaponHitHandler : MonoBehaviour {

	public ParticleSystem hitFlash;
	public ParticleSystem barrierHit;
	public ParticleSystem ring;

	public static WeaponHitHandler handler;

	void Awake() {
		if (handler == null) {
			handler = this;
		}
	}

	public static void Flash(Vector3 position, Color colour, float size = 1, float duration = 1) {
		handler.hitFlash.Emit(position, Vector3.zero, size, duration, colour);
	}

	public static void EmitBarrierHit(Vector3 position, Color colour, float size, float duration) {
		handler.barrierHit.Emit(position, Vector3.zero, size, duration, colour);
	}

	public static void EmitRing(Vector3 position, Color colour, float size, float duration) {
		handler.ring.Emit(position, Vector3.zero, size, duration, colour);
	}
}
