/*
 * A pickup that tints its renderers from one colour at wake and applies its upgrade to the player
 * that touches it. After applying the effect it flashes, plays a sound and deactivates itself.
 * This frees it for PowerupHandler to reuse through Spawn.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {

	public PowerupType myType;

	public Color colour;

	private GameObject myObj;
	private Transform myTrans;
	
	// Use this for initialization
	void Awake () {
		myObj = gameObject;
		myTrans = transform;
		foreach (Renderer renderer in myObj.GetComponentsInChildren<Renderer>()) {
			// Renderers with several materials get a lighter tinted body and coloured highlights.
			// A single-material renderer is the glow orb, which gets a half-strength tint.
			if (renderer.materials.Length > 1) {
				renderer.materials[0].SetColor("_Color", colour * 0.25f + Color.gray);
				renderer.materials[0].SetColor("_SpecColor", colour);
				
				renderer.materials[1].SetColor("_Color", colour);
			} else {
				// use to set the colour of the orb
				renderer.material.SetColor("_TintColor", colour * 0.5f);
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		// The active check stops a second contact from applying the effect again once the pickup
		// has turned off.
		if (myObj.activeSelf) {
			// Using the root means a hit on any child collider of the player counts, and the
			// player's components are found on that root.
			Transform colTrans = collision.collider.transform.root;

			if (colTrans.tag == "Player") {
				if (myType == PowerupType.Shield) {
					colTrans.GetComponent<ShieldHandler>().Increase(1);
				} else if (myType == PowerupType.Bomb) {
					GameController.controller.bombs += 1;
				} else if (myType == PowerupType.Missiles) {
					colTrans.GetComponent<PlayerWeapons>().UpgradeMissiles();
				} else if (myType == PowerupType.Beam) {
					colTrans.GetComponent<PlayerWeapons>().UpgradeBeam();
				} else if (myType == PowerupType.Cannon) {
					colTrans.GetComponent<PlayerWeapons>().UpgradeCannons();
				}
				
				WeaponHitHandler.Flash (myTrans.position, colour, 2f, 1f);
				AudioHandler.Powerup (myTrans.position);
				myObj.SetActive (false);
			}
		}
	}
		
	public void Spawn(Vector3 spawnPosition) {
	   	myTrans.position = spawnPosition;
		myObj.SetActive(true);   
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
