/*
 * Scrolls a background planet's parent leftward, moving faster when it is nearer, and sends it
 * back past the right edge at a random depth once it goes off screen.
 */
using UnityEngine;

public class Planet : MonoBehaviour {
	
	public float scrollSpeed = 1f;
	public float minDistance = 6f, maxDistance = 10f;
	
	private Transform myTrans;
	
	void Start () {
		myTrans = transform.parent;
		
		transform.GetComponentInChildren<Renderer>().sortingOrder = -1;
	}
	
	// Update is called once per frame
	void Update () {
		// The speed factor is 2 − z / maxDistance, so a planet at z 10 moves at 1× scrollSpeed and
		// one at z 6 moves at 1.4×.
		myTrans.Translate(-Vector3.right * Time.deltaTime * scrollSpeed * ((2f - myTrans.position.z / maxDistance)));
	}
	
	void OnBecameInvisible() {
		float z = Random.Range(minDistance, maxDistance);
		float yBorder = Utility.GetCameraTopBorder (z + 16);
		
		// The planet is placed half its width beyond the right border, at a random height inside
		// the top and bottom borders for that depth.
		myTrans.position = new Vector3 (Utility.GetCameraRightBorder (z + 16) + myTrans.localScale.x * 0.5f, Random.Range (-yBorder, yBorder), z);
	}
}
