using UnityEngine;

public static class BugSlayer {

	// The game's log line.
	public static void Slay(string message) {
		Debug.Log(message);
	}
}
