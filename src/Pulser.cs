/*
 * Adds a uniform offset to the starting scale, lerped from zero to pulseAmount by the 0–1 sine; a
 * factor of 0.5 with amount 0.5 adds 0.25.
 */
using UnityEngine;

public class Pulser : MonoBehaviour
{
    public float pulseFrequency = 1.0f;
    public float pulseAmount = 0.5f;
    private Transform myTrans;
    private Vector3 startScale;

	void Awake () {
        myTrans = transform;
        startScale = myTrans.localScale;
	}

	void Update () {
        myTrans.localScale = startScale + Vector3.Lerp(Vector3.zero, Vector3.one * pulseAmount, Utility.zeroToOneTimeSine(pulseFrequency));
    }
}
