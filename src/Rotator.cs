/*
 * Spins the object by rotation degrees per second per axis, reversed once at start on a coin flip
 * when randomDirection is set.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

    public Vector3 rotation;
    public bool randomDirection;

	void Start () {
        if(randomDirection && Random.Range(0f, 1f) > 0.5f)
        {
            rotation *= -1;
        }
	}

	void Update () {
        transform.Rotate(rotation * Time.deltaTime);
	}
}
