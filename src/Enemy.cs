/*
 * Drives a pooled enemy. Each frame it gives MovementHandler input chosen by moveDir. Once the
 * enemy has been seen, it is deactivated after staying off screen for destroyDelay seconds.
 * OnDeath may drop a powerup and adds score unless the game is over.
 */
using UnityEngine;


public class Enemy : MonoBehaviour {

	public MovementType moveDir;
	private MovementHandler mover;
	
	private Transform myTrans;
	private GameObject myObj;

	public int scoreValue = 100;
	
	private float destroyTimer;
	private float destroyDelay = 2f;
	
	private bool hasBeenOnScreen;
	private Renderer myRend;
	
	public float powerupSpawnChance;
	public float ySpeed = 1;
	
	private void Awake() {
		myTrans = transform;
		myRend = GetComponentInChildren<Renderer>();
		
		mover = GetComponent<MovementHandler>();
		myObj = gameObject;
		myObj.layer = 8;
	}
	
	// A pooled enemy starts each life unseen, wherever its last one ended.
	private void OnEnable() {
		hasBeenOnScreen = false;
	}
	
	void Update () {
		HandleMovement();
		
		
		if(hasBeenOnScreen) {
			if(!myRend.isVisible) {
				destroyTimer -= Time.deltaTime;
				if(destroyTimer <= 0) {
					myObj.SetActive(false);
				}
			} else {
				// Each visible frame resets the countdown to the full 2 seconds, so only a
				// continuous absence deactivates the enemy.
				if(destroyTimer < destroyDelay)
					destroyTimer = destroyDelay;
			}
		} else {
			if(myRend.isVisible) {
				hasBeenOnScreen = true;
			}
		}
	}
	
	private void HandleMovement() {
		switch(moveDir) {
			case MovementType.Straight:
				mover.GiveInput(-1, 0);
				
				break;
			case MovementType.Sinusoidal_Rotating:
				mover.GiveInput(-1, 0);
				// Movement stays straight. Only the facing tilts with Utility.TimeSine(3) ×
				// ySpeed.
				myTrans.right = Vector3.Normalize(new Vector3(1, Utility.TimeSine(3) * ySpeed, 0));
				break;
			
			case MovementType.Sinusoidal:
				mover.GiveInput(-1, Utility.TimeSine(3) * ySpeed);
				
				break;
			
			case MovementType.Diagonal:
				mover.GiveInput(-1, ySpeed);
				break;
		}
	}
	
	public void OnDeath() {
		// A chance of 1 always drops a powerup.
		if(Random.Range(0f,1f) <= powerupSpawnChance) {
			PowerupHandler.handler.SpawnPowerup(myTrans.position);
		}
		
		// A negative scoreValue gives nothing.
		if(scoreValue >= 0 && !GameController.controller.GameOver)
			Score.Add(scoreValue);
	}
}
