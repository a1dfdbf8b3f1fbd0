using System.Linq;
using UnityEngine;
using Xunit;

public class TableTests {

	static void Add(string name, int score) {
		HighScores.Instance.SaveNewHighScore(name, string.Empty, score);
		HighScores.Instance.SaveHighScorePlayerNames(name, string.Empty);
	}

	[Fact]
	public void ANamedEntryIsKeptForTheNextRunAndPClearsTheTable() {
		Run.Game();
		Run.LoseLastLife(500);
		Host.Frame(KeyCode.Return);
		Run.Frames(30);
		Run.Press(KeyCode.UpArrow);
		Run.Press(KeyCode.RightArrow);
		Run.Press(KeyCode.DownArrow);
		Assert.Equal("HIGH SCORES\n\n\n\n 1st:     500  -  QK1        \n", Run.Text);
		Host.Frame(KeyCode.Return);
		Run.Frames(30);
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Host.Frame(KeyCode.Escape));

		Run.Start("HighScores", Run.Data);
		Host.Frame();
		Assert.Equal("HIGH SCORES\n 1st:     500  -  QK1        \n", Run.Text);
		Run.Press(KeyCode.P);
		Assert.Contains("HIGHSCORES CLEARED!", Run.Log);
		Host.Quit();
		Run.Start("HighScores", Run.Data);
		Host.Frame();
		Assert.Equal("HIGH SCORES\n", Run.Text);
	}

	[Fact]
	public void QuittingAtGameOverKeepsTheNewScore() {
		Run.Game();
		Run.LoseLastLife(300);
		Assert.False(Host.Frame(KeyCode.Escape));
		Run.Start("HighScores", Run.Data);
		Host.Frame();
		Assert.Contains(" 1st:     300  -  PL1", Run.Text);
	}

	[Fact]
	public void NameEntryWrapsAroundLettersAndPlaces() {
		Run.Start();
		HighScores.Instance.SaveNewHighScore("PL1", string.Empty, 100);
		Host.LoadScene("HighScores");
		Run.Press(KeyCode.LeftArrow);
		Run.Press(KeyCode.UpArrow);
		Run.Press(KeyCode.RightArrow);
		for (int i = 0; i < 16; i++)
			Run.Press(KeyCode.DownArrow);
		Assert.Equal("-L2", HighScoreDisplay.Instance.player1Name);
		Run.Press(KeyCode.UpArrow);
		Assert.Equal("AL2", HighScoreDisplay.Instance.player1Name);

		// Clearing the table while naming ends the naming; Enter goes back to the menu.
		Run.Press(KeyCode.P);
		Host.Frame(KeyCode.Return);
		Run.Frames(30);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TiesRankBelowEarlierScoresAndTheTableKeepsTen() {
		Run.Start();
		Add("AAA", 90);
		Add("BBB", 50);
		Add("CCC", 50);
		Add("DDD", 50);
		Assert.StartsWith(" 1st:      90  -  AAA        \n 2nd:      50  -  BBB        \n 3rd:      50  -  CCC        \n 4th:      50  -  DDD", HighScores.Instance.GetHighScoreTableText());
		for (int i = 0; i < 6; i++)
			Add("EEE", 10);
		Assert.False(HighScores.Instance.IsNewHighScore(10));
		Assert.True(HighScores.Instance.IsNewHighScore(11));
		Add("FFF", 11);
		string[] rows = HighScores.Instance.GetHighScoreTableText().TrimEnd('\n').Split('\n');
		Assert.Equal(10, rows.Length);
		Assert.Equal(" 5th:      11  -  FFF        ", rows[4]);
		Assert.Equal("10th:      10  -  EEE        ", rows[9]);

		HighScores.Instance.SaveNewHighScore("PL1", "PL2", 60);
		Assert.Equal("\n\n 2nd:      60  -  ABC and DEF\n" + new string('\n', 8), HighScores.Instance.GetNewEntryText("ABC", "DEF"));
		Assert.StartsWith(" 1st:      90  -  AAA        \n\n 3rd:      50", HighScores.Instance.GetHighScoreTableText());
	}

	[Fact]
	public void TheRecordIsReadBackAndADamagedOneGivesAnEmptyTable() {
		Run.Start();
		Add("AAA", 90);
		HighScores.Instance.SaveNewHighScore("BBB", "CCC", 40);
		HighScores.Instance.SaveHighScorePlayerNames("BBB", "CCC");
		Host.Quit();
		Run.Start("Menu", Run.Data);
		Assert.Equal(" 1st:      90  -  AAA        \n 2nd:      40  -  BBB and CCC\n", HighScores.Instance.GetHighScoreTableText());

		foreach (string damaged in new[] { "not base64!", "AAAAAAAA" }) {
			Host.Reset(Run.Data);
			PlayerPrefs.SetString("HighScores", damaged);
			Host.Quit();
			Run.Start("Menu", Run.Data);
			Assert.Equal(string.Empty, HighScores.Instance.GetHighScoreTableText());
		}
	}

	[Fact]
	public void RanksAreEnglishOrdinals() {
		int[] numbers = { 1, 2, 3, 4, 11, 12, 13, 21, 22, 23, 101, 111, 112 };
		Assert.Equal("1st 2nd 3rd 4th 11th 12th 13th 21st 22nd 23rd 101st 111th 112th", string.Join(" ", numbers.Select(Utility.IntToRunningNumber)));
	}
}
