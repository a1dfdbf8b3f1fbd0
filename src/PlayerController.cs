/*
 * Registers each player in shared static fields and handles death. Awake adds the transform to the
 * Players list once and records the object as Player1 or Player2 by the number on its input
 * handler. OnDeath spends a life through Respawn, which resets the position, shield, health and
 * weapons, or deactivates the player when no lives are left.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// These static fields are shared by every player object and are not cleared here.
	/// </summary>
	public static List<Transform> Players;
	
	public static GameObject Player1, Player2;
	
	private Vector3 startPos;
	
	private HealthHandler myHealth;
	private Transform myTrans;
	private ShieldHandler myShield;
	private PlayerWeapons myWeapons;
	
	private int playerNumber;

	void Awake () {
		myTrans = transform;
		myHealth = GetComponent<HealthHandler>();
		
		startPos = transform.position;
		
		myShield = GetComponent<ShieldHandler>();
		
		myWeapons = GetComponent<PlayerWeapons>();
		
		if (Players == null) {
			Players = new List<Transform>();
		}
		if (!Players.Contains(transform)) {
			Players.Add(transform);
		}
		
		// This needs a PlayerInputHandler on the same object. Its Awake can run after this one, so
		// the value read may be the serialized one.
		playerNumber = GetComponent<PlayerInputHandler>().playerNumber;
		
		if (playerNumber == 1 && Player1 == null) {
			Player1 = gameObject;
		}
		if (playerNumber == 2 && Player2 == null) {
			Player2 = gameObject;
		}
	}
	
	public void Respawn()
	{
		GameController.controller.lives--;
		myTrans.position = startPos;
		
		myShield.Respawn();
		myHealth.Respawn();
		myWeapons.Respawn();
	}
	
	public void OnDeath()
	{
		// Respawn takes the life itself. With 1 life left, the player respawns and the count drops
		// to 0, and the next death deactivates the player.
		if (GameController.controller.lives > 0)
		{
			Respawn();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
