/*
 * Runs a pooled blast. Activate resets timing and position. Update grows the scale and fades the
 * tint by curves, damages each active enemy in range once during the first half, and deactivates
 * the blast at the end. OnTriggerStay removes player-aimed projectiles during that same first
 * half.
 */
using UnityEngine;
using System.Collections.Generic;

public class Explosion : MonoBehaviour {
	
	private GameObject myObj;
	private Transform myTrans;
	private float totalDuration;
	private float currentDuration;
	
	private Material[] myMats;
	private Renderer[] myRends;
	
	private float size = 50f;
	public int damage = 100;
	private List<HealthHandler> hitTargets;
	
	public bool destroyProjectiles = true;
	
	private void Awake() {
		myObj = gameObject;
		myTrans = transform;
		
		myRends = GetComponentsInChildren<Renderer>();
		myMats = new Material[myRends.Length];
		for(int r = 0; r < myRends.Length; r++) {
			myMats[r] = myRends[r].material;
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if(currentDuration < totalDuration) {
			// Scale is 50 × the curve value. At a curve value of 0.5 that gives 25, and the hit
			// radius below becomes 0.4 × 25 = 10.
			myTrans.localScale = Vector3.one * size * ExplosionHandler.sizeCurve.Evaluate(currentDuration/totalDuration);
			AdjustColour();
			
			// The clamp makes the last frame land exactly on totalDuration, so the deactivation
			// check fires.
			currentDuration = Mathf.Min(currentDuration + Time.deltaTime, totalDuration);
		}
		
		if(currentDuration <= totalDuration * 0.5f) {
			Transform[] activeEnemies = EnemyPooler.Instance.GetActiveEnemies();
		
			foreach(Transform enemy in activeEnemies) {
				if(Vector3.Distance(enemy.position, myTrans.position) <= 0.4f * myTrans.localScale.x) {
					HealthHandler tempH = enemy.GetComponent<HealthHandler>();
				
					if(tempH != null && !hitTargets.Contains(tempH)) {
						tempH.Damage(damage);
						hitTargets.Add(tempH);
					}
				}
			}
		}
		
		if(currentDuration >= totalDuration) {
			myObj.SetActive(false);
		}
	}
	
	private void OnTriggerStay (Collider other) {
		// Returns when destroyProjectiles is off or the first half is over, so later contacts are
		// left alone.
		if(destroyProjectiles == false || currentDuration > totalDuration * 0.5f) {
			return;
		}
		
		if(other.gameObject.GetComponent<Projectile>() != null) {
			Projectile tempProj = other.gameObject.GetComponent<Projectile>();
			if(tempProj.targetTag == "Player") {
				tempProj.Death(tempProj.transform.position);
			}
		}
	}
	
	public void Activate(Vector3 position, float duration = 0.5f, bool screenShake = true) {
		if(screenShake) {
			// Shakes from the explosion's new position.
			CameraShaker.ScreenShake(position, duration);
		}
		
		totalDuration = duration;
		currentDuration = 0;
		
		hitTargets = new List<HealthHandler>();
		
		myObj.SetActive(true);
		myTrans.position = position;
	}
	
	private void AdjustColour() {
		Color tempCol = Color.gray * ExplosionHandler.colourCurve.Evaluate(currentDuration/totalDuration);
		
		foreach(Material mat in myMats) {
			mat.SetColor("_TintColor", tempCol);
		}
	}
	
	public bool GetIsReady() {
		// Awake does not run on an object that has never been active, so myObj is looked up here.
		if(myObj == null)
			myObj = gameObject;
		
		if(myObj.activeSelf)
			return false;
		
		return true;
	}
}
