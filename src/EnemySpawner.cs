/*
 * Every spawnCooldown seconds, picks a random number of distinct lanes and fills each with a
 * random enemy type from the pool, just past the camera's right border.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	
	public Transform[] enemyTypes;
	
	public float[] spawnPositions;
	private float spawnDistance;
	
	public float spawnCooldown;
	private float currentCD;
	
	public int minSpawn = 1;
	public int maxSpawn = 1;
	
	private void Start() {
		// Caps the count at the number of lanes, so the distinct-lane search always finds a free
		// one.
		if(maxSpawn > spawnPositions.Length) {
			maxSpawn = spawnPositions.Length;
		}
		currentCD = spawnCooldown;
	}
	
	private void Update() {
		
		if(currentCD <= 0f) {
			Spawn();
			currentCD = spawnCooldown;
		} else {
			currentCD = Mathf.Max(currentCD - Time.deltaTime, 0);
		}
	}
	
	private void Spawn() {
		spawnDistance = Utility.GetCameraRightBorder(16) + 0.75f;
		
		// The integer Random.Range excludes its maximum. With a min of 1 and a max of 3 it yields
		// 1 or 2, and with min equal to max it yields min.
		int tempSpawn = Random.Range(minSpawn, maxSpawn);
		
		bool[] spawnChecks = new bool[spawnPositions.Length];
		
		for(; tempSpawn > 0; tempSpawn--) {
			
			
			int spawnN = Random.Range(0, spawnChecks.Length);
			
			// Rerolls until it finds an unused lane. The lanes used so far stay below the lane
			// count, so the loop ends.
			while(spawnChecks[spawnN]) {
				spawnN = Random.Range(0, spawnChecks.Length);
			}
				
			
			spawnChecks[spawnN] = true;
			
			Transform newEnemyTransform = enemyTypes[Random.Range(0, enemyTypes.Length)];
			Vector3 enemyBasePosition = new Vector3(spawnDistance, spawnPositions[spawnN], 0);
			
			GameObject newEnemy = EnemyPooler.Instance.GetPooledEnemy(newEnemyTransform);
			// The lane stays empty when the pool is spent and may not grow.
			if(newEnemy == null)
				continue;
			newEnemy.transform.position = enemyBasePosition;
			newEnemy.transform.rotation = newEnemyTransform.rotation;
			newEnemy.SetActive(true);
		}
	}
}
