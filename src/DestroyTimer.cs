/*
 * Destroys its GameObject destroyTime seconds after Start.
 */
using UnityEngine;

public class DestroyTimer : MonoBehaviour {

	public float destroyTime = 1;
	
	void Start () {
		Destroy(gameObject, destroyTime);
	}
}
