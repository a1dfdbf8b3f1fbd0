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
			// Units per second; Update scales it by each frame's time.
			currentSpeed = myTrans.right * speed;
		}
	}
	
	// Update is called once per frame
	void Update () {		
		if (currentSpeed != Vector3.zero) {
			myTrans.Translate (currentSpeed * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Clamps each axis to -1..1 so that input cannot exceed speed; Update scales the speed by the
	/// frame time.
	/// </summary>
	public void GiveInput(float xAxis = 0, float yAxis = 1) {
		currentSpeed = new Vector3 (Mathf.Clamp (xAxis, -1, 1), Mathf.Clamp (yAxis, -1, 1), 0) * speed;
	}
	
	public Vector3 GetCurrentSpeed() {
		return currentSpeed;
	}
}
