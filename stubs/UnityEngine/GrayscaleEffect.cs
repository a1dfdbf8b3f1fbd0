// Stand-in for the Unity engine's Standard Assets image effect that greys the camera's picture.
// Nothing is drawn here: it is a behaviour whose enabled flag the game switches on at game over.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour {
}
