/*
 * Turns weapon objects under a player on and off, then refreshes the input handler's weapon list
 * so that Shoot reaches the current set. Respawn goes back to the base loadout, where only the
 * first cannon, at index 0, stays on.
 */
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {
	public Transform beam;
	public Transform[] missiles;
	public Transform[] cannons; 

	private int cannonLevel = 0;

	private PlayerInputHandler inputHandler;
	
	void Awake() {
		inputHandler = GetComponent<PlayerInputHandler>();
	}
	
	void Update () {
	
	}
	
	public void UpgradeBeam() {
		beam.gameObject.SetActive (true);
		inputHandler.UpdateWeapons();
	}
	
	public void UpgradeMissiles() {
		missiles[0].gameObject.SetActive(true);
		missiles[1].gameObject.SetActive(true);
		inputHandler.UpdateWeapons();
	}

	public void UpgradeCannons() {
		// There are at most three cannon upgrades. Level n turns on cannons 2n − 1 and 2n, so
		// level 1 adds indices 1 and 2 and level 3 adds 5 and 6, which needs seven entries.
		if (cannonLevel < 3) {
			cannonLevel += 1;

			cannons [cannonLevel * 2 - 1].gameObject.SetActive (true);
			cannons [cannonLevel * 2].gameObject.SetActive (true);
			inputHandler.UpdateWeapons ();
		}
	}
	
	public void Respawn()
	{
		cannonLevel = 0;
		// The loop starts at 1, so the base cannon is never turned off.
		for (int i = 1; i < cannons.Length; i++) {
			cannons[i].gameObject.SetActive (false);
		}
		beam.gameObject.SetActive (false);
		missiles[0].gameObject.SetActive(false);
		missiles[1].gameObject.SetActive(false);
		inputHandler.UpdateWeapons();
	}
}
