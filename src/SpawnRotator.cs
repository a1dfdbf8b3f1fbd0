/*
 * Applies a rotation from Utility.RandomVector(360) in Awake and again in every OnEnable.
 */
using UnityEngine;

public class SpawnRotator : MonoBehaviour {

    private Transform myTrans;
    
	void Awake () {
        myTrans = transform;
        myTrans.Rotate(Utility.RandomVector(360));
	}

    void OnEnable () {
        myTrans.Rotate(Utility.RandomVector(360));
	}
}
