using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a pool of powerups, pooledAmount copies of each prefab made at wake, so 5 prefabs give 40.
/// SpawnPowerup picks a random idle one and places it. With no idle one it adds a copy of a random
/// prefab.
/// </summary>
public class PowerupHandler : MonoBehaviour {

	public Transform[] powerupPrefabs;

	private List<Powerup> pooledPowerups;

	public static PowerupHandler handler;

	private int pooledAmount = 8;

	private Transform myTrans;

	void Awake() {
		// Only the first handler becomes the static handler.
		if (handler == null) {
			handler = this;
		}

		myTrans = transform;
		
		pooledPowerups = new List<Powerup> ();
		
		for (int i = 0; i < powerupPrefabs.Length; i++) {
			for (int j = 0; j < pooledAmount; j++) {
				AddPowerup (i);
			}
		}
	}
	
	Powerup AddPowerup (int index = -1) {
		if (index == -1) {
			index = Random.Range(0, powerupPrefabs.Length);
		}

		Transform powerup = (Transform)Instantiate (powerupPrefabs [index]);
		powerup.gameObject.SetActive (false);
		powerup.parent = myTrans;
		Powerup script = powerup.GetComponent<Powerup> ();
		pooledPowerups.Add (script);
		return script;
	}

	public void SpawnPowerup(Vector3 spawnPosition) {
		// The choice is random among idle pickups, so each type's chance depends on how many
		// copies of it are idle at that moment.
		List<Powerup> readyPowerups = pooledPowerups.FindAll (pUp => pUp.GetIsReady ());
		if (readyPowerups.Count > 0) {
			int i = Random.Range (0, readyPowerups.Count);

			readyPowerups [i].Spawn (spawnPosition);
		} else {
			// Using -1 as the default index makes AddPowerup choose a random prefab.
			Powerup powerup = AddPowerup();
			powerup.Spawn (spawnPosition);
		}
	}
}
