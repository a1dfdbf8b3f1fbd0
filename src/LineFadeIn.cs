/*
 * Fades the line's start colour from black to lineColour over one second after each enable, e.g.
 * halfway at 0.5 seconds. The end colour stays black.
 */
using UnityEngine;

public class LineFadeIn : MonoBehaviour {

	LineRenderer myRend;
	public Color lineColour;
	float fadeFloat;

	void Awake () {
		myRend = GetComponent<LineRenderer>();
	}
	
	void OnEnable () {
		myRend.SetColors(Color.black, Color.black);
		fadeFloat = 0;
	}

	void Start() {
		myRend.SetColors(Color.black, Color.black);
		fadeFloat = 0;
	}

	// Update is called once per frame
	void Update () {
		if(fadeFloat < 1)
			fadeFloat = Mathf.Min(fadeFloat + Time.deltaTime, 1);
		myRend.SetColors(Color.Lerp(Color.black, lineColour, fadeFloat), Color.black);
	}
}
