/*
 * Turns one player's named input axes and buttons, given the prefix "P1" or "P2", into movement,
 * shooting, bombs and animation parameters. Awake places the ship according to the chosen player
 * count, and turns off player 2 in a single-player game. Update passes the axes to
 * MovementHandler, fires every cached weapon while shoot is held, and works out the screen bounds
 * for the ship's depth. LateUpdate runs after all the Update calls, so it clamps the position
 * after that frame's movement and sets z to 0.
 */
using UnityEngine;
using System.Collections;

public class PlayerInputHandler : MonoBehaviour {
		
	public int playerNumber = 1;
	
	private float movementAreaWidth, movementAreaHeight;
	
	private Weapon[] weapons;
	
	private MovementHandler movementHandler;
	
	private Transform myTrans, cam;
	
	private Collider myCol;
	
	private Animator[] myAnims;
	
	private string playerString;
	
	private bool canBomb = true;
	
	// Use this for initialization
	void Awake () {
		myTrans = transform;
		UpdateWeapons();
		movementHandler = GetComponent<MovementHandler>();
		
		cam = Camera.main.transform;
		
		myCol = collider;

		myAnims = GetComponentsInChildren<Animator>();

		playerString = "P" + playerNumber;

		// In a one-player game player 1 starts centred vertically at y 0. With two players it
		// starts at y 2.
		if (playerNumber == 1) {
			if (Settings.Instance.playerCount == 1) {
				myTrans.position = new Vector3(-12, 0, 0);
			} else {
				myTrans.position = new Vector3(-12, 2, 0);

			}
		} else if (playerNumber == 2) {
			if (Settings.Instance.playerCount == 1) {
				// In single-player mode the second ship deactivates itself straight away.
				gameObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		movementHandler.GiveInput(Input.GetAxis(playerString + "Horizontal"), Input.GetAxis(playerString + "Vertical"));
		if (Input.GetButton(playerString + "Shoot")) {
			foreach (Weapon w in weapons) {
				w.Shoot ();
			}
		}
		foreach (Animator a in myAnims) {
			a.SetFloat ("xSpeed", Input.GetAxis (playerString + "Horizontal"));
			a.SetFloat ("ySpeed", Input.GetAxis (playerString + "Vertical"));
		}

		// A bomb needs the button to be pressed this frame, a bomb in the shared stock, and the
		// end of the previous bomb's cooldown.
		if (Input.GetButtonDown(playerString + "Bomb") && GameController.controller.bombs > 0 && canBomb) {
			ExplosionHandler.DamageExplosion(myTrans.position, 1, true);
			AudioHandler.Bomb (myTrans.position);
			GameController.controller.bombs -= 1;

			foreach (Animator a in myAnims) {
				a.SetBool ("Bomb", true);
			}

			canBomb = false;
			// canBomb stays false, and the animators keep "Bomb" set, until the coroutine below
			// finishes.
			StartCoroutine (BombCooldown ());
		}
		
		// The bounds are the camera edges at this ship's depth, pulled in by half the collider's
		// size so the whole ship stays on screen.
		movementAreaWidth = Utility.GetCameraRightBorder(myTrans.position.z - cam.position.z) - myCol.bounds.extents.x;
		movementAreaHeight = Utility.GetCameraTopBorder(myTrans.position.z - cam.position.z) - myCol.bounds.extents.y;
	}

	IEnumerator BombCooldown(float cooldown = 0.25f) {
		yield return new WaitForSeconds(cooldown);

		canBomb = true;
		foreach (Animator a in myAnims) {
			a.SetBool ("Bomb", false);
		}
	}
	
	/// <summary>
	/// GetComponentsInChildren skips inactive objects by default. That is why this runs again after
	/// each upgrade or reset turns weapon objects on or off.
	/// </summary>
	public void UpdateWeapons() {
		weapons = GetComponentsInChildren<Weapon> ();
	}
	// Update is called once per frame
	void LateUpdate () {
		myTrans.position = new Vector3(Mathf.Clamp(myTrans.position.x, -movementAreaWidth, movementAreaWidth), Mathf.Clamp(myTrans.position.y, -movementAreaHeight, movementAreaHeight), 0);
	}	
}
