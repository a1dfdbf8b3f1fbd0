/*
 * Scrolls a background object leftward, faster the nearer it is. When it leaves view, it reappears
 * past the right border at a random depth and height.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour {
	
	private Transform myTrans;
	
	public float scrollSpeed = 1;
	
	public float minDistance = 12;
	public float maxDistance = 20;
	
	private void Start() {
		myTrans = transform;
		
		GetComponentInChildren<Renderer>().sortingOrder = -2;
	}
	
	private void Update () {
		// The speed factor is 2 - z / maxDistance. At z = 12 with a max of 20 it gives 1.4×, and
		// at z = 20 it gives 1×.
		myTrans.Translate(-Vector3.right * Time.deltaTime * scrollSpeed * (2 - (myTrans.position.z/maxDistance)));
	}
	
	private void OnBecameInvisible() {
		float zPoint = Random.Range(minDistance, maxDistance);
		
		// The borders are measured at 16 + zPoint, so height and right edge match the chosen
		// depth.
		float maxHeight = Utility.GetCameraTopBorder(16 + zPoint);
		
		myTrans.position = new Vector3(Utility.GetCameraRightBorder(16+zPoint) + myTrans.localScale.x * 0.5f, Random.Range(-maxHeight, maxHeight), zPoint);
	}
}
