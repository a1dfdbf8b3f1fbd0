/*
 * A static shortcut that passes points to the game controller's score total.
 */
using UnityEngine;

public class Score {
	
	public static void Add(int amount)
	{
		GameController.controller.AddScore(amount);
	}
}
