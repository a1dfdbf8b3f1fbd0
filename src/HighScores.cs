/*
 * Keeps the high score table for the whole run and stores it in PlayerPrefs as Base64 of a binary
 * block: an entry count, then each entry's two names and score. The object survives scene loads,
 * and other scripts look it up by its clone name before creating one. currentSelectionIndex marks
 * the row awaiting names. SaveNewHighScore sets it, SaveHighScorePlayerNames writes the names and
 * clears it, and the text builders leave that row blank in the table and fill it in the entry
 * text. Loading happens in Awake and saving on application quit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class HighScores : MonoBehaviour {

	public static HighScores Instance;
	public int maxEntries = 10;
	
	/// <summary>
	/// -1 means no entry is being named.
	/// </summary>
	int currentSelectionIndex = -1;
	List<ScoreEntry> highScores = new List<ScoreEntry>();

	[Serializable]
	public struct ScoreEntry {
		public string name1;
		public string name2;
		public int score;
	}

	public bool AddingNewEntry {
		get {
			if (currentSelectionIndex == -1) {
				return false;
			} else {
				return true;
			}
		}
	}

	void Awake() {
		if (!Instance) {
			Instance = this;
		}
		DontDestroyOnLoad(gameObject);

		LoadHighScores();
	}

	void LoadHighScores() {
		string s = PlayerPrefs.GetString("HighScores");
        if (!String.IsNullOrEmpty(s)) {
			try {
				// Corrupt or truncated data throws during decoding or reading and leaves an empty
				// table.
				highScores = ReadScoreEntries(Convert.FromBase64String(s));
			} catch (Exception) {
				highScores = new List<ScoreEntry>();
			}
		}
	}

	List<ScoreEntry> ReadScoreEntries(byte[] data) {
		List<ScoreEntry> entries = new List<ScoreEntry>();
		using (var reader = new BinaryReader(new MemoryStream(data))) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				ScoreEntry entry = new ScoreEntry();
				entry.name1 = reader.ReadString();
				entry.name2 = reader.ReadString();
				entry.score = reader.ReadInt32();
				entries.Add(entry);
			}
		}
		return entries;
	}

	void Update() {
		if (Input.GetKeyDown("p")) {
			highScores.Clear();
			// An entry being named goes with the table.
			currentSelectionIndex = -1;
			print ("HIGHSCORES CLEARED!");
		}
	}

	public bool IsNewHighScore(int playerScore) {
		if (highScores.Count < maxEntries) {
			return true;
		}

		// A full table admits a score only if it beats some entry. A score equal to the lowest one
		// returns false.
		return highScores.Exists(x => x.score < playerScore);
	}

	public void SaveNewHighScore(string player1Name, string player2Name, int playerScore) {
		// Inserts after the last higher or equal score, so ties rank below existing equal scores;
		// e.g. scores 90,50,50 and 50 gives index 3.
		int position = highScores.FindLastIndex(x => x.score >= playerScore);
		currentSelectionIndex = position + 1;

		// Check if new entry fits on high score list
		if (currentSelectionIndex < maxEntries) {

			highScores.Insert(currentSelectionIndex, new ScoreEntry{name1 = player1Name, name2 = player2Name, score = playerScore});
			// With a full table of 10 and an insert at index 4, the list holds 11 and the last
			// entry is removed.
			if (highScores.Count > maxEntries) {
				highScores.RemoveRange(maxEntries, highScores.Count - maxEntries);		
			}
		}
	}

	public void SaveHighScorePlayerNames(string player1Name, string player2Name) {
		ScoreEntry newHighScore = highScores[currentSelectionIndex];
		newHighScore.name1 = player1Name;
		newHighScore.name2 = player2Name;

        highScores[currentSelectionIndex] = newHighScore;
		currentSelectionIndex = -1;
	}

	public string GetHighScoreTableText() {
		string highScoreText = string.Empty;

		int runningNumber = 1;

		for (int i = 0; i < highScores.Count; i++) {
			if (i == currentSelectionIndex && AddingNewEntry) {
				highScoreText += "\n";
				runningNumber++;
				continue;
			} else {		
				string score = highScores[i].score.ToString();
				// Left-pads scores to seven characters, e.g. 1234 becomes "   1234". Ranks up to 9
				// also gain a leading space.
				while (score.Length < 7) {
					score = " " + score;				
				}
					
				score = Utility.IntToRunningNumber(runningNumber) + ": " + score;

				if (runningNumber <= 9) {
					score = " " + score;
				}

				if (highScores[i].name2 == string.Empty) {
					highScoreText += score + "  -  " + highScores[i].name1 + "        " + "\n";
				} else {
					highScoreText += score + "  -  " + highScores[i].name1 + " and " + highScores[i].name2 + "\n";
				}
				runningNumber++;
			}	
		}
		return highScoreText;
	}

	public string GetNewEntryText(string player1Name, string player2Name) {
		// Starts with a newline to match the "HIGH SCORES" heading line that HighScoreDisplay puts
		// above the table, so the entry line sits on the row left blank there.
		string highScoreText = "\n";

		for (int i = 0; i < highScores.Count; i++) {
			if (i == currentSelectionIndex) {
				string score = highScores[i].score.ToString();
				while (score.Length < 7) {
					score = " " + score;				
				}
					
				score = Utility.IntToRunningNumber(currentSelectionIndex + 1) + ": " + score;

				if (currentSelectionIndex + 1 <= 9) {
					score = " " + score;
				}

				if (player2Name == string.Empty) {
					highScoreText += score + "  -  " + player1Name + "        " + "\n";
				} else {
					highScoreText += score + "  -  " + player1Name + " and " + player2Name + "\n";
				}
				continue;
			} else {		
				highScoreText += "\n";
			}	
		}
		return highScoreText;
	}

	void OnApplicationQuit() {
		// Names still being edited at quit are saved as they stand; before the table scene the
		// placeholder names stay.
		if (AddingNewEntry && HighScoreDisplay.Instance) {
			SaveHighScorePlayerNames(HighScoreDisplay.Instance.player1Name, HighScoreDisplay.Instance.player2Name);
		}
		var ms = new MemoryStream();
		using (var writer = new BinaryWriter(ms)) {
			writer.Write(highScores.Count);
			foreach (ScoreEntry entry in highScores) {
				// BinaryWriter.Write(string) throws on null, so null names are stored as empty
				// strings.
				writer.Write(entry.name1 ?? string.Empty);
				writer.Write(entry.name2 ?? string.Empty);
				writer.Write(entry.score);
			}
			writer.Flush();
			PlayerPrefs.SetString("HighScores", Convert.ToBase64String(ms.ToArray()));
		}
	}
}
