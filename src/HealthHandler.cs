/*
 * Tracks hit points for players, enemies and neutral objects, takes damage from projectile and
 * body collisions, and drives a short hit flash. Damage only lowers health; Update notices zero
 * health and calls Death. Death plays an explosion, shakes the camera, sends OnDeath to the
 * object's scripts and deactivates anything not tagged Player. Health refills in OnEnable, and
 * Respawn also clears the dead flag.
 */
using UnityEngine;

public class HealthHandler : MonoBehaviour {
	public int maximumHealth = 100;
	int currentHealth;

	bool isDead;
	public float explosionScale = 1;
	/// <summary>
	/// Set to 1 on a hit and fades at 4 per second, so a flash lasts a quarter second. It scales
	/// the RGB channels of the shield colour.
	/// </summary>
	float hitFlashBrightness;
	public Color shieldColour;

	public Renderer hitFlash;

	string myTag;
	ShieldHandler myShield;
	Rigidbody myBody;
	Transform myTrans;
	Material hitFlashMat;

	void Awake () {
		myTag = tag;
		myShield = GetComponent<ShieldHandler>();
		myBody = rigidbody;
		myTrans = transform;
		// Without an assigned flash renderer, non-players flash through the second material of a
		// child skinned mesh.
		if (hitFlash == null && tag != "Player") {
			hitFlashMat = GetComponentInChildren<SkinnedMeshRenderer>().materials[1];
		}
	}

	void OnEnable () {
		currentHealth = maximumHealth;
	}

	void Update () {
		if (maximumHealth > 0) {
			if (currentHealth <= 0 && !isDead) {
				Death();
			}
		}
		// If we have the chance to flash, then flash
		if (hitFlash != null) {
			hitFlash.material.SetColor("_Color", new Color(shieldColour.r * hitFlashBrightness, shieldColour.g * hitFlashBrightness, shieldColour.b * hitFlashBrightness, 1));
			if (hitFlashBrightness > 0)
				hitFlashBrightness = Mathf.Max(hitFlashBrightness - Time.deltaTime * 4, 0);
		}
		else if (tag != "Player") {
			hitFlashMat.SetColor("_Color", new Color(shieldColour.r * hitFlashBrightness, shieldColour.g * hitFlashBrightness, shieldColour.b * hitFlashBrightness, 1));
			if (hitFlashBrightness > 0)
				hitFlashBrightness = Mathf.Max(hitFlashBrightness - Time.deltaTime * 4, 0);
		}
	}

	public void Damage(int damage = 10)
	{
		if (!isDead && damage > 0)
		{
			// Handle hit flash
			if (hitFlash != null) {
				hitFlashBrightness = 1;
			}
			else if (tag != "Player") {
				hitFlashBrightness = 1;
			}
			// Check if dude has a shield, and reduce damage appropriately
			if (myShield != null) {
				// The shield scales damage by the integer returned from its Damage call, which is
				// made on every hit.
				damage *= myShield.Damage();
			}
			// If zero or less, don't count this
			if (maximumHealth <= 0) {
				// Objects with no positive maximum health have no health pool and die on the first
				// damaging hit.
				Death();
			} else {
				// Add to we got 'yaself dead'ded
				currentHealth -= damage;
				// Set the lowest level. No negatives.
				currentHealth = Mathf.Max(currentHealth, 0);
			}
		}
	}

	public void Heal(int healAmount = 10, bool overHeal = false)
	{
		if (!isDead && healAmount > 0)
		{
			if (GetComponentInChildren<Renderer>().materials.Length > 1)
				hitFlashBrightness = 1;
			if (!overHeal) {
				// A capped heal of 10 at 95 with a maximum of 100 gives 100. With overHeal it
				// gives 105, and GetHealthFactor then exceeds 1.
				currentHealth = Mathf.Min(currentHealth + healAmount, maximumHealth);
			} else {
				currentHealth += healAmount;
			}
	    }
	}

	void Death() {
		isDead = true;
		ExplosionHandler.Explode(transform.position, explosionScale);
		CameraShaker.ScreenShake(transform.position, 0.3f * explosionScale, 0.1f * explosionScale);
		SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
		if (tag != "Player") {
			gameObject.SetActive(false);
		}
	}

	public void Respawn() {
		isDead = false;
		currentHealth = maximumHealth;
	}

	void OnCollisionEnter(Collision collision) {
		// Each contact point is handled separately. Projectiles hurt this object when they target
		// its tag or it is Neutral. Players take 20 from touching Enemy or Neutral roots. Neutral
		// objects are pushed away from the contact with a unit impulse.
		foreach(ContactPoint contact in collision.contacts) {
			Projectile projectile = contact.otherCollider.GetComponent<Projectile>();
			if (projectile != null) {
				if (projectile.CheckTargetTag(myTag) || myTag == "Neutral") {
					Damage(projectile.currentDamage);
					AudioHandler.Hit(contact.point);
					projectile.Death(contact.point);
				}
			} else if(myTag == "Player") {
				if (contact.otherCollider.transform.root.tag == "Enemy" || contact.otherCollider.transform.root.tag == "Neutral") {
					Damage(20);
				}
			}
			if(myTag == "Neutral") {
				AudioHandler.Collide(contact.point);
				if (myBody != null)
					myBody.AddForceAtPosition(Vector3.Normalize(myTrans.position - contact.point), contact.point, ForceMode.Impulse);
			}
		}
	}

	public bool GetIsAlive() {
		if (isDead) {
			return false;
		} else {
			return true;
		}
	}

	public float GetHealthFactor() {
		// Current over maximum, e.g. 40 of 100 gives 0.4.
		return (float)currentHealth / maximumHealth;
	}
}
