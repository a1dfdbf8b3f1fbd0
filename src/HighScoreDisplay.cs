/*
 * Shows the high score table and, while HighScores has an entry being named, lets player one edit
 * player1Name one character at a time. Vertical input cycles the character under the cursor
 * through a fixed alphabet, and horizontal input moves the cursor. P1Shoot saves the names and
 * fades out to the Menu scene. The entry line is drawn as a second label over the table, so it
 * lands on the row left blank for it.
 */
using UnityEngine;

public class HighScoreDisplay : MonoBehaviour {

	public static HighScoreDisplay Instance;

	// Public shite
	public Font font;
	public Texture2D overlay;

	public string player1Name = "PL1";
	public string player2Name = string.Empty;

	// Movement interval properties
	public float characterBrowseIntervalMax = 0.6f;
	public float characterBrowseIntervalMin = 0.3f;
	public float characterBrowseStep = 0.1f;

	// Styles
	GUIStyle highScoreTableStyle;
	GUIStyle newEntryStyle;
	// Text
	string highScoreTableText;
	string newEntryText;
	// Overlay
	float fadeOpacity = 1.2f;
	bool isFading;
	// Character navigation
	string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890.-";
	int selectingAt;
	int characterIndicator;

	/// <summary>
	/// Wraps around the name: for "PL1", moving right from 2 gives 0, and moving left from 0 gives
	/// 2.
	/// </summary>
	public int SelectingAt {
		get {
			return selectingAt;
		}
		set {
			selectingAt = value;
			
			if (selectingAt >= player1Name.Length)
				selectingAt = 0;

			if (selectingAt < 0)
				selectingAt = player1Name.Length -1;
		}
	}
	/// <summary>
	/// Wraps over the 38-character alphabet, so 38 becomes 0 and -1 becomes 37.
	/// </summary>
	public int CharacterIndicator {
		get {
			return characterIndicator;
		}
		private set {
			characterIndicator = value;
			if (characterIndicator >= characters.Length) {
				characterIndicator = 0;
			} else if (characterIndicator < 0) {
				characterIndicator = characters.Length - 1;
			}
		}
	}

	void Awake() {
		if (!Instance) {
			Instance = this;
		}

		// An active object's Awake runs during Instantiate, so HighScores.Instance is set before
		// Start reads it.
		if (!GameObject.Find("HighScores(Clone)"))  {
			Instantiate(Resources.Load("HighScores"));
		}
	}

	void Start() {
		SetupTextStyles();

		highScoreTableText = "HIGH SCORES\n" + HighScores.Instance.GetHighScoreTableText();

		if (HighScores.Instance.AddingNewEntry) {
			newEntryText = HighScores.Instance.GetNewEntryText(player1Name, player2Name);
			DetermineCurrentCharacterIndicator();
		}
	}

	void SetupTextStyles() {
		highScoreTableStyle = new GUIStyle();			
		highScoreTableStyle.normal.textColor = new Color(0.75f, 0.75f, 0.75f, 0.75f);
		highScoreTableStyle.fontSize = 24;
		highScoreTableStyle.alignment = TextAnchor.MiddleCenter;
		highScoreTableStyle.font = font;

		newEntryStyle = new GUIStyle();
		newEntryStyle.normal.textColor = Color.white;
		newEntryStyle.fontSize = 24;
		newEntryStyle.alignment = TextAnchor.MiddleCenter;
		newEntryStyle.font = font;
	}

	void DetermineCurrentCharacterIndicator() {
		// Finds the alphabet index of the character under the cursor. A character not in the
		// alphabet leaves the indicator at its previous value.
		for (int i = 0; i < characters.Length; i++) {
			if (player1Name.Substring(SelectingAt, 1) == characters.Substring(i, 1)) {
				CharacterIndicator = i;
			}
		}
	}

	void Update () {
		if (isFading) {
			fadeOpacity += Time.deltaTime * 3;
			if (fadeOpacity >= 1) {
				Application.LoadLevel("Menu");
			}
		} else {
			if (!Application.isLoadingLevel && fadeOpacity > 0)
			{
				fadeOpacity -= Time.deltaTime * 3;
			}
			if (HighScores.Instance.AddingNewEntry) {
				SelectCharacter();
				SwitchSelection();
			}

			if (Input.GetButtonDown("P1Shoot")) {
				if (HighScores.Instance.AddingNewEntry) {
					HighScores.Instance.SaveHighScorePlayerNames(player1Name, player2Name);
				}
				isFading = true;
			}
		}
		if (Input.GetKeyDown("escape")) {
			Application.Quit();
		}
	}

	 void SelectCharacter() {
		// GetButtonDown fires once per press and the axis sign picks the direction, so holding the
		// stick does not repeat.
		if (Input.GetButtonDown("P1Vertical")) {
			if (Input.GetAxis("P1Vertical") > 0) {
				CharacterIndicator++;
			} else if (Input.GetAxis("P1Vertical") < 0) {
				CharacterIndicator--;
			}
			Browse();
		}
	}

	 void Browse() {
		UpdatePlayerName();
		newEntryText = HighScores.Instance.GetNewEntryText(player1Name, player2Name);
	}

	 void UpdatePlayerName() {
		// Replaces the character at the cursor with the selected alphabet character, keeping the
		// name length unchanged.
		player1Name = player1Name.Remove(SelectingAt, 1);
		player1Name = player1Name.Insert(SelectingAt, characters.Substring(CharacterIndicator, 1));
	}

	 void SwitchSelection() {
		if (Input.GetButtonDown("P1Horizontal")) {
			if (Input.GetAxis("P1Horizontal") > 0) {
				SelectingAt++;
			} else if (Input.GetAxis("P1Horizontal") < 0) {
				SelectingAt--;
			}
			DetermineCurrentCharacterIndicator();
		}
	}

	void OnGUI() {
		GUI.Label(new Rect(0.0f, 0.0f, Screen.width, Screen.height), highScoreTableText, highScoreTableStyle);
		if (HighScores.Instance.AddingNewEntry) {
			GUI.Label(new Rect(0.0f, 0.0f, Screen.width, Screen.height), newEntryText, newEntryStyle);
		}
		FadeOverlay();
	}

	void FadeOverlay() {
		Color overlayColor = GUI.color;
		// Fading in uses a grey-blue tint; fading out to the menu uses black.
		if (!isFading) {
			GUI.color = new Color(0.7f, 0.75f, 0.8f, fadeOpacity);
		} else {
			GUI.color = new Color (0, 0, 0, fadeOpacity);
		}
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), overlay);
		GUI.color = overlayColor;
	}
}
