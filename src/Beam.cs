/*
 * Fires a timed beam from its parent. A pulse curve shapes its width and transparency over the
 * shot. Each frame a ray finds the nearest barrier with the target tag and cuts the beam there.
 * During the strong half of the pulse, a sphere cast damages each HealthHandler at most once per
 * Shoot.
 */
using UnityEngine;

using System.Collections.Generic;

public class Beam : MonoBehaviour {
	
	public WeaponType myType;
	
	private Transform myTrans;
	private Renderer myRend;
	
	public int damage = 10;
	public float duration = 0.25f;
	private float durationLeft;
	public float size = 1;
	public string targetTag = "Enemy";
	
	public Color myCol;
	private float pulseFloat;
	
	public Texture2D mySprite;
	
	List<HealthHandler> hitTargets;
	
	private void Awake() {
		myTrans = transform;
		myRend = GetComponentInChildren<MeshRenderer>();
	}
	
	// Use this for initialization
	void Start () {
		// Aims along the parent's forward axis.
		myTrans.LookAt(myTrans.position + myTrans.parent.forward);
		
		if(myType != null) {
			myCol = myType.colour;
		}
	}

	private Ray checkRay;
	
	void Update () {
	
		if(durationLeft > 0) {
			// Maps shot progress to 0 through 1. For example, with a duration of 0.25 and 0.1
			// left, the curve is read at 0.6.
			pulseFloat = WeaponTypeHandler.basicPulseCurve.Evaluate(1-(durationLeft/duration));
			
			myTrans.localScale = new Vector3(myTrans.localScale.x, pulseFloat * size, myTrans.localScale.z);
			
			myRend.material.SetColor("_TintColor", new Color(myCol.r, myCol.g, myCol.b, myCol.a * 0.5f * pulseFloat));
			
			durationLeft -= Time.deltaTime;
			
			
			if(pulseFloat > 0) {
				checkRay = new Ray(myTrans.position, myTrans.forward);
				// A reach of 64 is used when no barrier clips the beam.
				float distanceF = 64f;
				
				
				RaycastHit[] foundHits = Physics.RaycastAll(checkRay);
				foreach(RaycastHit rayHit in foundHits) {
					Collider foundCol = rayHit.collider;
					// Only colliders that have the target tag and also carry a Barrier cut the
					// beam short.
					if(foundCol.tag != targetTag)
						continue;
					
					Barrier tempB = foundCol.GetComponent<Barrier>();
					if(tempB == null)
						continue;
					
					if(rayHit.distance < distanceF) {
						distanceF = rayHit.distance;
					}
				}
				
				if(distanceF < 64f) {
					WeaponHitHandler.EmitBarrierHit(checkRay.GetPoint(distanceF), myCol, 1, 1);
				}
				
				myTrans.localScale = new Vector3(myTrans.localScale.x, myTrans.localScale.y, distanceF * 0.5f);
				
				
				// Damage applies only while the pulse is above half strength.
				if(pulseFloat > 0.5f) {
					foreach(RaycastHit rayHit in Physics.SphereCastAll(checkRay, size * 0.5f, distanceF)) {
						HealthHandler healthH = rayHit.collider.GetComponent<HealthHandler>();
						
						// hitTargets also records non-targets, so each collider is checked once
						// per shot.
						if(healthH == null || hitTargets.Contains(healthH)) {
							continue;
						}
						
						
						if(healthH.tag == targetTag || healthH.tag == "Neutral") {
							healthH.Damage(damage);
							WeaponHitHandler.Flash(rayHit.point, myCol);
						}
						hitTargets.Add(healthH);
						
					}
				}
				
			}
		} else if(myRend.enabled) {
			myRend.enabled = false;
		}
	}
	
	public void Shoot() {
		// Calls made while a shot is still running are ignored. The sound is chosen from
		// targetTag.
		if(durationLeft <= 0) {
			if(targetTag == "Enemy") {
				AudioHandler.ShootBeam(myTrans.parent.position);
			} else {
				AudioHandler.EnemyBeam(myTrans.parent.position);
			}
			
			hitTargets = new List<HealthHandler>();
			myRend.enabled = true;
			durationLeft = duration;
		}
	}
}
