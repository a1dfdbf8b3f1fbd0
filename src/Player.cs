/*
 * Gives the position of the registered player nearest to a point, skipping destroyed entries. When
 * no player is found it returns the point itself, so callers always get a usable position.
 */
using UnityEngine;

public class Player {

	public static Vector3 GetClosestPlayerPosition(Vector3 targetPosition) {
		Transform closestPlayer = null;

		if (PlayerController.Players.Count == 1) {
			closestPlayer = PlayerController.Players [0];
		} else if (PlayerController.Players.Count > 1) {
			// The search starts from the first non-null entry, so the distance comparison never
			// reads a missing transform.
			closestPlayer = PlayerController.Players.Find (thisTrans => thisTrans != null);
			foreach (Transform thisTrans in PlayerController.Players) {
				if (thisTrans != null && Vector3.Distance(thisTrans.position, targetPosition) < Vector3.Distance(closestPlayer.position, targetPosition)) {
					closestPlayer = thisTrans;
				}
			}
		}

		if (closestPlayer == null) {
			return targetPosition;
		}

		return closestPlayer.position;
	}
}
