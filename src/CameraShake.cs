/*
 * Computes one shake's camera offset along the line from its origin to the camera. The offset is
 * scaled by a curve read at lifetime / duration. UpdateForce reads the curve before it advances
 * time, and GetIsDone becomes true only once lifetime exceeds the duration.
 */
using UnityEngine;

public class CameraShake {

	
	private float totalDuration;
	private float amount;
	private float lifeTime;
	
	private Vector3 direction;
	
	private AnimationCurve shakeCurve;
	
	public CameraShake(Vector3 originPoint, AnimationCurve curve, float shakeDuration = 0.5f, float shakeAmount = 0.5f) {
		direction = Vector3.Normalize(Camera.main.transform.position - originPoint);
		totalDuration = shakeDuration;
		shakeCurve = curve;
		amount = shakeAmount;
		lifeTime = 0;
	}
	
	public bool GetIsDone() {
		if(lifeTime > totalDuration)
			return true;
		
		return false;
	}
	
	public Vector3 UpdateForce() {
		
		Vector3 totalForce = direction * shakeCurve.Evaluate((lifeTime/totalDuration)) * amount;
		
		lifeTime += Time.deltaTime;
		
		return totalForce;
	}
}
