/*
 * Static helpers for camera-edge distances, sine timing, today's date, ordinal number text and a
 * by-distance search of tagged objects. The border functions read Camera.main's field of view and
 * aspect, so they need a main camera. The sine helpers run off Time.time.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Utility {

	/// <summary>
	/// Half the height that the main camera sees at this distance in front of it.
	/// </summary>
	public static float GetCameraTopBorder(float distance) {
		return distance * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
	}

	/// <summary>
	/// The right edge is the top edge times width over height. At distance 10 with a 60° field of
	/// view the top edge is about 5.77, so an aspect of 16/9 gives about 10.26.
	/// </summary>
	public static float GetCameraRightBorder(float distance) {
		return GetCameraTopBorder(distance) * Camera.main.aspect;
	}

	public static Vector3 RandomVector(float max) {
		return new Vector3(Random.Range(0f, max), Random.Range(0f, max), Random.Range(0f, max));
	}

	// Frequency in cycles per second.
	public static float TimeSine(float frequency) {
		return Mathf.Sin(Time.time * frequency * 2 * Mathf.PI);
	}

	public static float zeroToOneTimeSine(float frequency) {
		return (TimeSine(frequency) + 1) * 0.5f;
	}

	public static float CurrentSecond() {
		return Time.time - Mathf.Floor(Time.time);
	}

	public static string GetDate() {
		return System.DateTime.Now.ToString("yyyy-MM-dd");
	}

	/// <summary>
	/// 1st, 2nd, 3rd, 4th ... 11th, 12th, 13th ... 21st.
	/// </summary>
	public static string IntToRunningNumber(int number) {
		// Numbers ending in 11, 12 or 13 take "th" before the last-digit rule applies, so 112
		// gives 112th while 121 gives 121st.
		if (number % 100 >= 11 && number % 100 <= 13) {
			return number + "th";
		}
		switch (number % 10) {
			case 1:
				return number + "st";
			case 2:
				return number + "nd";
			case 3:
				return number + "rd";
			default:
				return number + "th";
		}
	}

	public static Transform[] GetTransformsWithinRangeByTag(string tag, Vector3 position, float range) {
		List<Transform> found = new List<Transform>();
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag(tag)) {
			// The range test is inclusive, and the order of the result is the order in which
			// FindGameObjectsWithTag returns objects.
			if (Vector3.Distance(obj.transform.position, position) <= range) {
				found.Add(obj.transform);
			}
		}
		return found.ToArray();
	}
}
