/*
 * Swings the object around its starting rotation, resetting it each frame and then rotating by
 * tiltAmount degrees times the sine.
 */
using UnityEngine;

public class Tilter : MonoBehaviour
{
    public float tiltFrequency = 1;
    public Vector3 tiltAmount;
    private Quaternion startRot;
    private Transform myTrans;

	void Start ()
    {
        myTrans = transform;
        startRot = myTrans.rotation;
	}

	void Update ()
    {
        myTrans.rotation = startRot;
        myTrans.Rotate(tiltAmount * Utility.TimeSine(tiltFrequency));
	}
}
