/*
 * Runs the title menu: it picks one of three buttons from the first player's input, shows the
 * matching player models and control hints, and then fades to a new scene. Update reads input and
 * moves a full-screen overlay's opacity, and OnGUI draws the labels and then that overlay from the
 * same state. The fade runs in two directions, and isFading decides which. While it is false,
 * fadeOpacity falls from its start value to reveal the menu. Pressing single- or two-player sets
 * isFading, so the opacity climbs back up and the music fades out until the game scene loads.
 * Pressing F12 saves a numbered screenshot at any time.
 */
using UnityEngine;
using System.IO;

public class MenuController : MonoBehaviour {

	public static MenuController Instance;

	/// <summary>
	/// buttonCount is the index of the last button, not the number of buttons. The three buttons
	/// are 0, 1 and 2, so the colour array has buttonCount + 1 entries and selection is clamped to
	/// 0..buttonCount.
	/// </summary>
	private int buttonCount = 2, selectedButton = 0;

	private GUIStyle style;
	public Font font;
	private Color[] buttonColours;

	public Texture2D fadeoutOverlay;
	/// <summary>
	/// Starts above 1, so the black overlay stays at full opacity for a moment (0.2 at 3 per
	/// second, about 0.07 s) before the fade-in can be seen.
	/// </summary>
	private float fadeOpacity = 1.2f;
	private bool isFading;
	
	private AudioSource myAudio;

	public Renderer player1, player2;


	void Awake() {
		// Only the first menu to wake takes the static slot, and a later one leaves it in place.
		if (!Instance) {
			Instance = this;
		}

		// if the highscores don't already exist, instantiate them
		if (!GameObject.Find("HighScores(Clone)")) {
			Instantiate (Resources.Load("HighScores"));
		}

		style = new GUIStyle ();
		style.normal.textColor = Color.white;
		style.font = font;
		style.fontSize = 32;
		style.alignment = TextAnchor.MiddleCenter;

		buttonColours = new Color[buttonCount + 1];

		Screen.showCursor = false;

		myAudio = audio;
	}

	// Update is called once per frame
	void Update () {
		#region Handle Inputs
		// if the escape key is pressed, quit
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}

		// Quit is the only other value, and it hides both models.
		if (selectedButton == 0) {
			player1.enabled = true;
			player2.enabled = false;
		} else if (selectedButton == 1) {
			player1.enabled = true;
			player2.enabled = true;
		} else {
			player1.enabled = false;
			player2.enabled = false;
		}

		#endregion

		#region Not fading
		// if we aren't transitioning, check whether our inputs are valid
		if (!isFading) {			

			// This fades in from the start value while no level load is pending. Once the opacity
			// goes below zero it stays there until a fade-out begins.
			if (!Application.isLoadingLevel && fadeOpacity > 0) {
				fadeOpacity -= Time.deltaTime * 3f;
			}

			// Each frame the selected button gets full white and every other button gets a dim,
			// half-transparent grey.
			for (int i = 0; i < buttonColours.Length; i++) {
				if (i == selectedButton) {
					buttonColours[i] = Color.white;
				} else {
					buttonColours[i] = new Color (0.4f, 0.4f, 0.4f, 0.4f);
				}
			}

			if (Input.GetButtonDown("P1Shoot")) {
				ButtonPress();
			}
			// if the player has pressed left or right, play the button switching sound
			if (Input.GetButtonDown("P1Horizontal")) {
				PersistentEffects.Instance.MenuSwitch();
				// move left/right depending on your input
				if(Input.GetAxis("P1Horizontal") > 0) {
					// The selection stops at the ends instead of wrapping: pressing right on QUIT
					// (2) leaves it at 2, and pressing left on 0 leaves it at 0.
					selectedButton = Mathf.Min(selectedButton + 1, buttonCount);
				} else {
					selectedButton = Mathf.Max(selectedButton - 1, 0);
				}
			}
		}
		#endregion

		#region Fading
		// if we are transitioning, fade everything away
		else {
			// The fade-out starts from whatever the opacity is at that moment. From 0 it reaches 1
			// in about a third of a second, and the music volume falls to match: at opacity 0.4
			// the volume is 0.6.
			fadeOpacity += Time.deltaTime * 3f;
			myAudio.volume = 1f - fadeOpacity;

			// The opacity keeps rising past 1 on later frames, so StartGame is called every frame
			// until the scene changes. StartGame only loads when the scene is not already the game
			// scene.
			if (fadeOpacity >= 1f) {
				StartGame();
			}
		}
		#endregion
	}

	/// <summary>
	/// Labels are drawn in order, and the overlay is drawn last so that it covers them during both
	/// fades.
	/// </summary>
	private void OnGUI() {
		#region Control Labels
		if (selectedButton == 0) {
			// The hint positions depend on the selection. One player gets only the left panel, two
			// players get panels on the left and in the middle, and QUIT shows no hints.
			ColourLabel(new Rect((Screen.width / 6f), Screen.height * 0.5f, (Screen.width / 3f), Screen.height * 0.2f), "Player 1\nMove: Arrow keys\nShoot: Enter\nBomb: Right shift", new Color(0.75f, 0.75f, 0.75f, 0.75f));
		} else if (selectedButton == 1) {
			ColourLabel(new Rect((Screen.width / 6f), Screen.height * 0.5f, (Screen.width / 3f), Screen.height * 0.2f), "Player 1\nMove: Arrow keys\nShoot: Enter\nBomb: Right shift", new Color(0.75f, 0.75f, 0.75f, 0.75f));
			ColourLabel(new Rect((Screen.width * 0.5f), Screen.height * 0.5f, (Screen.width / 3f), Screen.height * 0.2f), "Player 2\nMove: WASD\nShoot: Tab\nBomb: Left shift", new Color(0.75f, 0.75f, 0.75f, 0.75f));
		}
		#endregion

		// This restores the shared style each frame before the button labels use it.
		style.alignment = TextAnchor.MiddleCenter;
		style.fontSize = 32;

		#region Menu Buttons
		ColourLabel(new Rect(0, Screen.height * 0.75f, (Screen.width / 3f), Screen.height * 0.25f), "SINGLE-PLAYER GAME", buttonColours[0]);
		ColourLabel(new Rect(Screen.width / 3f, Screen.height * 0.75f, (Screen.width / 3f), Screen.height * 0.25f), "TWO-PLAYER GAME", buttonColours[1]);
		ColourLabel(new Rect(Screen.width * 0.666666666f, Screen.height * 0.75f, (Screen.width / 3f), Screen.height * 0.25f), "QUIT", buttonColours[2]);
		#endregion
	
		FadeOverlay();
	}

	/// <summary>
	/// When F12 is pressed, this finds the first unused numbered file name for today and saves the
	/// screen there. The index is padded to two digits: 1 to 9 give "01" to "09". When i reaches 10
	/// the "0" prefix is dropped, which gives "10", "11" and so on. The loop goes up until it finds
	/// a name with no file.
	/// </summary>
	void LateUpdate() {
		if (Input.GetKeyDown (KeyCode.F12)) {
			int i = 1;
			string s = "0";
			
			while (System.IO.File.Exists (Application.dataPath + "/screenshot_" + Utility.GetDate () + "_" + s + i + ".png")) {
				i++;
				if (i == 10)
					s = string.Empty;
			}
			
			Debug.Log("Saving screenshot 'screenshot_" + Utility.GetDate() + "_" + s + i + ".png'.");
			Application.CaptureScreenshot (Application.dataPath + "/screenshot_" + Utility.GetDate() + "_" + s + i + ".png");
		}
	}

	/// <summary>
	/// Every label shares one style, so this swaps in the requested text colour only for this draw
	/// and then puts back the previous colour.
	/// </summary>
	void ColourLabel(Rect position, string text, Color colour) {
		Color c = style.normal.textColor;
		style.normal.textColor = colour;
		GUI.Label (position, text, style);
		style.normal.textColor = c;
	}

	/// <summary>
	/// The overlay is black for the fade-in and blue-grey for the fade-out. GUI.color is restored
	/// afterwards so later GUI drawing is not tinted.
	/// </summary>
	void FadeOverlay() {
		Color c = GUI.color;
		if (isFading) {
			GUI.color = new Color(0.7f, 0.75f, 0.8f, fadeOpacity);
		} else {
			GUI.color = new Color (0f, 0f, 0f, fadeOpacity);
		}
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeoutOverlay);
		GUI.color = c;
	}

	void StartGame() {
		if (Application.loadedLevel != 1){
			Application.LoadLevel(1);
		}
	}

	/// <summary>
	/// A start choice records the player count in the Settings object, which the game scene's input
	/// handlers read, and begins the fade-out. QUIT exits at once.
	/// </summary>
	void ButtonPress() {
		PersistentEffects.Instance.MenuSelect();
		if (selectedButton == 0) {
			Settings.Instance.playerCount = 1;
			isFading = true;
		} else if (selectedButton == 1) {
			Settings.Instance.playerCount = 2;
			isFading = true;
		} else if (selectedButton == 2) {
			Application.Quit ();
		}
	}
}
