/*
 * Adds up all running shakes each frame and offsets the camera from its start position by the
 * total. The total's size also sets flash brightness and effect volume.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraShaker : MonoBehaviour {
	
	private Vector3 startPos;
	private List<CameraShake> CameraShakes;
	private Transform myTrans;
	
	public AnimationCurve shakeCurve;
	private Material flashMat;
	
	void Start () {
		myTrans = transform;
		startPos = myTrans.position;
		
		CameraShakes = new List<CameraShake>();
		
		flashMat = GetComponentInChildren<MeshRenderer>().material;
	}
	
	void Update () {
		UpdateShaking();
	}
	
	public void Shake(Vector3 originPoint, float duration = 0.5f, float force = 0.5f) {
		CameraShakes.Add(new CameraShake(originPoint, shakeCurve, duration, force));
	}
	
	public static void ScreenShake(Vector3 originPoint, float duration = 0.5f, float force = 0.5f) {
		// Requires a CameraShaker on the main camera.
		Camera.main.GetComponent<CameraShaker>().Shake(originPoint, duration, force);
	}
	
	private void UpdateShaking() {
		
		Vector3 totalShake = Vector3.zero;
		
		for(int sh = 0; sh < CameraShakes.Count; sh++) {
			if(CameraShakes[sh] == null)
				continue;
			
			Vector3 shakeForce = CameraShakes[sh].UpdateForce();
			
			// A shake's final offset is dropped once it is done.
			if(CameraShakes[sh].GetIsDone()) {
				CameraShakes.RemoveAt(sh);
				continue;
			}
			
			totalShake += shakeForce;
		}
		flashMat.SetColor("_Color", Color.gray * totalShake.magnitude);
		
		// Effect volume is reset and then scaled every frame, so it equals 1 - magnitude. For
		// example, a shake of 0.3 gives 0.7.
		AudioHandler.Instance.sfxVolume = 1f;
		AudioHandler.Instance.sfxVolume *= (1f - totalShake.magnitude);
		
		myTrans.position = startPos + totalShake;
	}
}
