using UnityEngine;

public class MovementHandler : MonoBehaviour {
	
	public bool automove = false;
	public float speed = 3f;
	
	private Vector3 currentSpeed;
	
	private Transform myTrans;

	
	// Use this for initialization
	void Start () {
		myTrans = transform;

		if (!automove) {
			currentSpeed = Vector3.zero;
		} else {
			// Computed once from the Start frame's deltaTime, so automatic movement speed depends
			// on that first frame rate.
			currentSpeed = myTrans.right * speed * Time.deltaTime;
		}
	}
	
	// Update is called once per frame
	void Update () {		
		if (currentSpeed != Vector3.zero) {
			myTrans.Translate (currentSpeed);
		}
	}
	
	/// <summary>
	/// Clamps each axis to -1..1 so that input cannot exceed speed; the step is scaled by the frame
	/// time at the moment of the call.
	/// </summary>
	public void GiveInput(float xAxis = 0, float yAxis = 1) {
		currentSpeed = new Vector3 (Mathf.Clamp (xAxis, -1, 1), Mathf.Clamp (yAxis, -1, 1), 0) * speed * Time.deltaTime;
	}
	
	public Vector3 GetCurrentSpeed() {
		return currentSpeed;
	}
}
