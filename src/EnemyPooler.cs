/*
 * Pre-creates inactive enemies in Start from the configured prefabs and counts. It hands out an
 * idle clone matching a prefab by name, and grows the pool when willGrow allows. It also reports
 * active enemies and the one nearest to a point. Pool is null until Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyPooler : MonoBehaviour {

	public static EnemyPooler Instance;
	
	[System.Serializable]
	public struct PooledEnemy {
		public GameObject enemyPrefab;
		/// <summary>
		/// This many inactive copies are made in Start.
		/// </summary>
		public int pooledAmount;	
		/// <summary>
		/// Lets GetPooledEnemy create extra copies when none of this prefab is idle.
		/// </summary>
		public bool willGrow;
	}
	
	public PooledEnemy[] pooledEnemySettings;
	
	public List<GameObject> Pool { get; private set; }
	private Transform myTrans;
	
	private void Awake () {
		if(!Instance) {
			Instance = this;
		}
		
		myTrans = transform;
	}
	
	private void Start() {
		Pool = new List<GameObject>();
		
		for(int p = 0; p < pooledEnemySettings.Length; p++) {
			for(int e = 0; e < pooledEnemySettings[p].pooledAmount; e++) {
				GameObject newEnemy = (GameObject)Instantiate(pooledEnemySettings[p].enemyPrefab);
				newEnemy.transform.parent = myTrans;
				newEnemy.SetActive(false);
				Pool.Add(newEnemy);
			}
		}
	}
	
	/// <summary>
	/// Returns an idle match without activating it, so the caller activates it. Returns null when
	/// no setting matches or growth is off.
	/// </summary>
	public GameObject GetPooledEnemy(Transform enemyType) {
		GameObject findEnemy = Pool.FindAll(delegate(GameObject obj) {
			// Matches by name; Unity's clones carry a "(Clone)" suffix after the prefab's name.
			return obj.name == enemyType.name + "(Clone)";
		}).Find(delegate(GameObject obj) {
					return !obj.activeInHierarchy;
				});
		
		if(findEnemy) {
			return findEnemy;
		}
		
		for(int pE = 0; pE < pooledEnemySettings.Length; pE++) {
			if(pooledEnemySettings[pE].enemyPrefab.name == enemyType.name) {
				if(pooledEnemySettings[pE].willGrow) {
					GameObject newEnemy = (GameObject)Instantiate(pooledEnemySettings[pE].enemyPrefab);
					newEnemy.transform.parent = myTrans;
					// A grown enemy is returned as instantiated, without the SetActive(false) that
					// Start applies.
					Pool.Add(newEnemy);
					return newEnemy;
				}
			}
		}
		
		return null;
	}
	
	public static Vector3 GetClosestEnemyPosition(Vector3 targetPosition) {
		Transform foundEnemy = Instance.GetClosestEnemy(targetPosition);
		
		// With no active enemy, the given position itself is returned.
		if(foundEnemy == null)
			return targetPosition;
		
		return foundEnemy.position;
	}
	
	public Transform GetClosestEnemy(Vector3 targetPosition) {
		List<GameObject> activeEnemies = Pool.FindAll(delegate(GameObject obj) {
			return obj.activeSelf;
		});
		
		if(activeEnemies.Count == 0)
			return null;
		
		Transform returnTrans = activeEnemies[0].transform;
		
		foreach(GameObject obj in activeEnemies) {
			// The comparison is strict, so on a tie the enemy earlier in the pool wins.
			if(Vector3.Distance(obj.transform.position, targetPosition) < Vector3.Distance(returnTrans.position, targetPosition))
				returnTrans = obj.transform;
		}
		
		return returnTrans;
	}
	
	/// <summary>
	/// Keeps pool order. Returns an empty array when nothing is active.
	/// </summary>
	public Transform[] GetActiveEnemies() {
		List<GameObject> activeEnemies = Pool.FindAll(delegate(GameObject obj) {
			return obj.activeSelf;
		});
		
		Transform[] returnTransforms = new Transform[activeEnemies.Count];
		
		if(returnTransforms.Length > 0) {
			for(int e = 0; e < returnTransforms.Length; e++) {
				returnTransforms[e] = activeEnemies[e].transform;
			}
		} 
		
		return returnTransforms;
	}
}
