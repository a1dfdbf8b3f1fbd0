using UnityEngine;

public class WeaponTypeHandler : MonoBehaviour {

	// The beam's width over its life.
	public AnimationCurve pulseCurve;

	public static AnimationCurve basicPulseCurve;

	void Awake() {
		if (basicPulseCurve == null) {
			basicPulseCurve = pulseCurve;
		}
	}
}
