/*
 * Keeps a pool of muzzle flashes under one object and hands each request to the first idle flash,
 * creating another if growth is allowed. Start counts the flashes already placed as children
 * against pooledAmount and makes only the difference. The static Flash looks up the handler by the
 * "GameController" tag on every call instead of using Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MuzzleFlashHandler : MonoBehaviour {
	
	public static MuzzleFlashHandler Instance;
	
	public Transform muzzleFlashPrefab;
	
	public AnimationCurve flashOverLifetime;
	
	public int pooledAmount = 32;
	public bool willGrow = true;
	
	List<MuzzleFlash> PooledFlashes;
	
	private Transform myTrans;
	
	void Awake() {
		if (!Instance) {
			Instance = this;
		}
	}
	
	void Start () {
		myTrans = transform;
		
		PooledFlashes = new List<MuzzleFlash>();		
		
		// Every existing child flash uses up one pooled slot. With pooledAmount 32 and 5 children,
		// 27 more are made. If there are more children than 32, the count goes negative and none
		// are made.
		foreach (MuzzleFlash mFlash in myTrans.GetComponentsInChildren<MuzzleFlash>()) {
			pooledAmount -= 1;
			PooledFlashes.Add(mFlash);
		}

		for (int i = 0; i < pooledAmount; i++) {
			AddFlash();
		}
	}
	
	MuzzleFlash AddFlash() {
		Transform flash = (Transform)Instantiate (muzzleFlashPrefab);
		flash.gameObject.SetActive(false);
		flash.parent = myTrans;
		MuzzleFlash script = flash.GetComponent<MuzzleFlash>();
		PooledFlashes.Add(script);
		return script;
	}
	
	public static MuzzleFlashHandler GetHandler() {
		// This expects a "GameController"-tagged object with a handler below it. The search runs
		// on every call.
		return GameObject.FindGameObjectWithTag("GameController").GetComponentInChildren<MuzzleFlashHandler>();
	}
	
	public static void Flash(Transform sourceTrans, Color colour, float duration = 0.3f, float scale = 1) {
		MuzzleFlashHandler handle = GetHandler();
		handle.DoFlash(sourceTrans, colour, duration, scale);
	}
	
	public void DoFlash(Transform sourceTrans, Color colour, float duration = 0.3f, float scale = 1) {
		// First fit: this scans from the start and uses the first flash whose object is inactive.
		for (int i = 0; i < PooledFlashes.Count; i++) {
			if (PooledFlashes[i].GetIsReady()) {
				PooledFlashes[i].Flash (sourceTrans, colour, duration, scale, flashOverLifetime);
				return;
			}
		}
		
		// When the pool is full and growth is off, the request is dropped without any flash.
		if (willGrow) {
			AddFlash().Flash(sourceTrans, colour, duration, scale, flashOverLifetime);
		}
	}
	
}
