/*
 * Scrolls and pulses a shield's texture by an animation curve. It destroys enemy-aimed projectiles
 * that touch it and damages the player on contact.
 */
using UnityEngine;

public class Barrier : MonoBehaviour {

	public AnimationCurve curve;
	public float scrollSpeed = 1;
	
	private Material myMat;
	private Color myCol;
	
	private void Awake() {
		myMat = renderer.material;
		myCol = myMat.GetColor("_TintColor");
	}
	
	private void Update () {
		float scrollFactor = curve.Evaluate(Utility.CurrentSecond());
			
		myMat.mainTextureOffset += Vector2.up * scrollSpeed * scrollFactor * Time.deltaTime;
		// A curve value from 0 to 1 maps the tint to 75% through 100% of the original colour.
		myMat.SetColor("_TintColor", myCol * (0.75f + scrollFactor * 0.25f));
	}
	
	private void OnCollisionEnter(Collision collision) {
		// Every contact point is handled, so one player collision with several contacts calls
		// Damage(20) once for each of them.
		foreach(ContactPoint cp in collision.contacts) {
			Projectile tempProj = cp.otherCollider.GetComponent<Projectile>();
			if(tempProj != null) {
				if(tempProj.CheckTargetTag("Enemy")) {
					AudioHandler.ShieldHit(cp.point);
					tempProj.Death(cp.point);
				}
				continue;
			}
			
			if(cp.otherCollider.tag == "Player") {
				HealthHandler healthH = cp.otherCollider.GetComponent<HealthHandler>();
				
				if(healthH != null) {
					healthH.Damage(20);
				}
				continue;
			}
		}
	}
}
