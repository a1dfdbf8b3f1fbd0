/*
 * Each frame, points this object's forward axis along the ray from the main camera through it.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour {

	Transform myTrans;
	Transform mainCam;

	void Awake(){
		myTrans = transform;
		mainCam = Camera.main.transform;
	}

	void Update () {
		myTrans.LookAt(myTrans.position + Vector3.Normalize(myTrans.position - mainCam.position));
	}
}
