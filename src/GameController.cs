/*
 * Runs a play session: it keeps score, lives and bombs, and ends the game once lives are gone and
 * both players are inactive. It draws the HUD or game-over text under a fade overlay and saves F12
 * screenshots. Awake registers the first instance statically and makes sure a HighScores object
 * exists. EndGame records a qualifying score with placeholder names. The next P1Shoot press then
 * starts a fade whose end loads the HighScores or Menu scene, chosen by the text mode.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public static GameController controller;

	public Font font;
	GUIStyle style;
	string displayText;
	UIDisplayTextMode displayTextMode;
	public int lives;
	public int startLives = 5;
	public int bombs;
	int score;

	public bool GameOver { get; private set; }

	public Texture2D fadeOverlay;
	/// <summary>
	/// Starts above 1 and drops by 3 per second while not fading, so the screen stays fully covered
	/// briefly and clears after about 0.4 seconds.
	/// </summary>
	float fadeOpacity = 1.2f;
	bool isFading;

	void Awake() {
		GameOver = false;
		if (controller == null) {
			controller = this;
		}
		if (!GameObject.Find("HighScores(Clone)"))  {
			Instantiate(Resources.Load("HighScores"));
		}
		lives = startLives;
		style = new GUIStyle();
		style.normal.textColor = Color.white;
		style.font = font;
	}

	// Update is called once per frame
	void Update () {
		if (isFading) {
			fadeOpacity += Time.deltaTime * 3;

			// Music volume falls as the overlay thickens, scaled by the handler's multiplier,
			// which EndGame halves.
			AudioHandler.Instance.audio.volume = (1 - fadeOpacity) * AudioHandler.Instance.volumeMultiplier;

			if (fadeOpacity >= 1) {
				if (displayTextMode == UIDisplayTextMode.GameOverHighScore) {
					Application.LoadLevel("HighScores");
				} else if (displayTextMode == UIDisplayTextMode.GameOverNoScore) {
					Application.LoadLevel("Menu");
				}
			}
		}
		else {
			if (!Application.isLoadingLevel && fadeOpacity > 0)
			{
				fadeOpacity -= Time.deltaTime * 3;
			}
			// Both player objects must also be inactive, so the game ends only after both are
			// deactivated.
			if (lives <= 0 && !GameOver && !PlayerController.Player1.activeSelf && !PlayerController.Player2.activeSelf) {
				EndGame();
			}
		}
		if (GameOver && Input.GetButtonDown("P1Shoot")) {
			isFading = true;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	public void EndGame() {
		CameraShaker.ScreenShake(Vector3.zero, 0.5f, 1.0f);
		AudioHandler.Explosion(Vector3.zero, false);

		Camera.main.GetComponent<GrayscaleEffect>().enabled = true;

		AudioHandler.Instance.volumeMultiplier = 0.5f;

		GameOver = true;

		// "PL1" and "PL2" are placeholders. SaveNewHighScore marks the entry as being named, and
		// the HighScores scene lets player one replace the first name.
		if (HighScores.Instance.IsNewHighScore(score)) {
			if (Settings.Instance.playerCount == 2) {
				HighScores.Instance.SaveNewHighScore("PL1", "PL2", score);
			} else {
				HighScores.Instance.SaveNewHighScore("PL1", string.Empty, score);
			}
			displayTextMode = UIDisplayTextMode.GameOverHighScore;
		} else {
			displayTextMode = UIDisplayTextMode.GameOverNoScore;
		}
	}

	void OnGUI() {
		switch (displayTextMode) {
			case UIDisplayTextMode.GameOverHighScore:		
				style.fontSize = 64;
				style.alignment = TextAnchor.LowerCenter;
				GUI.Label(new Rect(0.0f, 0.0f, Screen.width, Screen.height / 2), "NEW HIGHSCORE!", style);
				style.fontSize = 32;
				style.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(0.0f, Screen.height / 2, Screen.width, Screen.height / 2), "Final Score: " + score + "\n" + "Press [ENTER] to continue!", style);
				FadeOverlay();
				break;
			case UIDisplayTextMode.GameOverNoScore:
				style.fontSize = 64;
				style.alignment = TextAnchor.LowerCenter;
				GUI.Label(new Rect(0.0f, 0.0f, Screen.width, Screen.height / 2), "GAME OVER", style);
				style.fontSize = 32;
				style.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(0.0f, Screen.height / 2, Screen.width, Screen.height / 2), "Final Score: " + score + "\n" + "Press [ENTER] to try again!", style);
				FadeOverlay();
				break;
			case UIDisplayTextMode.PlayerStats:
				style.fontSize = 32;
				style.alignment = TextAnchor.UpperLeft;
				GUI.Label(new Rect(0.0f, 0.0f, Screen.width, Screen.height), "Score: " + score + "\n" + "Lives: " + lives + "\n" + "Bombs: " + bombs, style);
				FadeOverlay();
				break;
		}
	}

	public void AddScore(int amount) {
		score += amount;
	}

	void FadeOverlay() {
		// GUI.color is saved and restored so the overlay's tint and alpha do not carry into later
		// GUI drawing.
		Color c = GUI.color;
		GUI.color = new Color(0.7f, 0.75f, 0.8f, fadeOpacity);
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), fadeOverlay);
		GUI.color = c;
	}

	void LateUpdate() {
		if (Input.GetKeyDown(KeyCode.F12)) {
			// Tries names with a two-digit counter from 01 upward. If 01 to 09 exist, the counter
			// reaches 10, the padding zero is dropped and 10 is tried next.
			int screenshotNumber = 1;
            string extraZero = "0";
			
			while (System.IO.File.Exists(Application.dataPath + "/screenshot_" + Utility.GetDate() + "_" + extraZero + screenshotNumber + ".png")) {
				screenshotNumber++;
				if (screenshotNumber == 10) {
					extraZero = string.Empty;
				}
			}
			Debug.Log("Saving screenshot 'screenshot_" + Utility.GetDate() + "_" + extraZero + screenshotNumber + ".png'.");
			Application.CaptureScreenshot(Application.dataPath + "/screenshot_" + Utility.GetDate() + "_" + extraZero + screenshotNumber + ".png");
		}
	}

	void Cheat() {
		if (Input.GetKeyDown(KeyCode.I)) {
			foreach(Transform player in PlayerController.Players) {
				player.GetComponent<ShieldHandler>().ToggleInvulnerability();
			}
		}
	}
}
