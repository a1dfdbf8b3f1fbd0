// PlayerStats comes first: nothing sets it, so the score, lives and bombs show during play.
public enum UIDisplayTextMode {
	PlayerStats,
	GameOverHighScore,
	GameOverNoScore
}
