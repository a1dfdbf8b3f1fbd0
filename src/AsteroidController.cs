/*
 * Gives a pooled asteroid a new random size, mass, spin, tint and leftward push each time it is
 * enabled, and disables it when no camera can see it. Awake stores the prefab's mass, x scale and
 * colour first, so each OnEnable scales from those base values and does not build on the last
 * life's.
 */
using UnityEngine;

public class AsteroidController : MonoBehaviour {
	
	private Transform myTrans;
	private Rigidbody myBody;
	private Material myMat;
	
	private Color myCol;
	public float minSize = 0.3f;
	public float maxSize = 0.45f;
	public float startForce = 3f;
	
	private float startMass;
	private float startScale;
	
	
	// Use this for initialization
	private void Awake () {
		myTrans = transform;
		myBody = rigidbody;
		myMat = renderer.material;
		myCol = myMat.color;
		
		startMass = myBody.mass;
		
		startScale = myTrans.localScale.x;
	}

	private void OnEnable () {
		float sizeN = Random.Range(minSize, maxSize);
		
		myBody.mass = startMass * sizeN;
		
		myTrans.localScale = Vector3.one * startScale * sizeN;
		myTrans.Rotate(Utility.RandomVector(360));
		
		// Red is reduced by up to 20% and blue by up to 10%. Green stays at its base value.
		myMat.color = new Color(Random.Range(myCol.r * 0.8f, myCol.r), myCol.g, Random.Range(myCol.b * 0.9f, myCol.b));
		
		// Clears velocity left over from the previous life so that the impulse alone sets the new
		// motion.
		myBody.velocity = Vector3.zero;
		myBody.AddForce(GetSpawnForce(), ForceMode.Impulse);
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
	
	private Vector3 GetSpawnForce() {
		Vector3 force = new Vector3(-1, Random.Range(-0.5f, 0.5f), 0);
		force.Normalize();
		// An impulse changes velocity by force divided by mass, so multiplying by mass gives every
		// size the same speed, startForce. For example, with y at 0.5 the vector normalizes to
		// about (-0.894, 0.447, 0).
		force *= (startForce * myBody.mass);
		
		return force;
	}
	
	private void OnBecameInvisible() {
		gameObject.SetActive(false);
	}
}
