/*
 * Shows one flash that a pool can reuse. Flash places the flash on a source transform, points it
 * along that transform's forward direction and resets its lifetime. Each frame Update then follows
 * the source and scales both colour and size by an animation curve. An active object counts as
 * busy. Once the lifetime passes the duration or the source is gone, Update deactivates the
 * object, and GetIsReady then reports it free for the next Flash call.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour {
	private GameObject myObj;
	private Transform myTrans, handlerTrans, targetTrans;
	
	private AnimationCurve brightnessOverLifetime;
	
	private Material myMat;
	
	private float thisDuration;
	
	private float lifeTime;
	private float myScale;
	
	private Color myCol;
	
	
	void Awake() {
		myMat = renderer.material;
		
		myObj = gameObject;
		myTrans = transform;
	}
	
	void Update () {
		// The flash ends on whichever comes first: the lifetime passing the duration, or the
		// source being destroyed.
		if (lifeTime <= thisDuration && targetTrans != null) {
			myTrans.position = targetTrans.position;
			
			// Dividing by the duration maps the lifetime to 0..1 before the curve is sampled. With
			// a duration of 0.3, a flash at 0.15 s reads the curve at 0.5.
			float brightness = brightnessOverLifetime.Evaluate(lifeTime / thisDuration);
			
			myMat.SetColor("_TintColor", new Color(myCol.r * brightness, myCol.g * brightness, myCol.b * brightness, myCol.a * brightness * 0.5f));
			
			// Brightness stretches the x axis twice. With brightness 1 and a scale of 1 (stored as
			// 0.25), the size is (4,2,2) × 0.25 = (1, 0.5, 0.5), and at brightness 0.5 it is
			// (0.25, 0.125, 0.125).
			myTrans.localScale = new Vector3(brightness * 4, 2, 2) * myScale * brightness;
			
			lifeTime += Time.deltaTime;
		} else {
			myObj.SetActive(false);
		}
	}
	
	public void Flash(Transform sourceTrans, Color colour, float duration, float scale, AnimationCurve flashCurve) {		
		if (sourceTrans != null) {
			myObj.SetActive(true);
			
			targetTrans = sourceTrans;
			brightnessOverLifetime = flashCurve;
			
			myTrans.position = sourceTrans.position;
			
			myTrans.LookAt (myTrans.position + sourceTrans.forward);
			
			myCol = colour;
			myScale = scale * 0.25f;
			thisDuration = duration;
			
			lifeTime = 0;
		}
	}
	
	public bool GetIsReady() {
		// used to get around inspector reordering issues
		if (myObj == null) {
			myObj = gameObject;
		}
		
		if (myObj.activeSelf) {
			return false;
		}
		return true;
	}
}
