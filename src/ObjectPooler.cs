/*
 * Keeps a list of pre-made, inactive copies of one prefab and hands out the first copy that is not
 * active in the hierarchy. When every copy is busy and willGrow is set, it adds and returns a new
 * copy. That copy is left active, unlike the ones made in Start. When growth is off, it returns
 * null, so callers must check for that. The caller activates and deactivates copies, and that is
 * how they go back to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPooler : MonoBehaviour {
	
	public static ObjectPooler Instance;
	
	public GameObject pooledObject;
	public int pooledAmount = 20;
	public bool willGrow = true;
	
	public List<GameObject> PooledObjects { get; private set; }
	
	private Transform myTrans;
	
	void Awake () {
		if (!Instance) {
			Instance = this;
		}
	}
	
	void Start () {
		myTrans = transform;
		PooledObjects = new List<GameObject>();
		
		for (int i = 0; i < pooledAmount; i++) {
			GameObject obj = (GameObject)Instantiate(pooledObject);
			obj.transform.parent = myTrans;
			obj.SetActive(false);
			
			PooledObjects.Add(obj);
		}		
	}
	
	public GameObject GetPooledObject() {
		for (int i = 0; i < PooledObjects.Count; i++) {
			if (!PooledObjects[i].activeInHierarchy) {
				return PooledObjects[i];
			}
		}
		
		if (willGrow) {
			GameObject obj = (GameObject)Instantiate(pooledObject);
			obj.transform.parent = myTrans;
			PooledObjects.Add(obj);
			return obj;
		}
		
		return null;
	}
}
