using UnityEngine;

/// <summary>
/// The look of one kind of shot; its object holds that kind's pooled projectiles as children.
/// </summary>
public class WeaponType : MonoBehaviour {
	public Color colour = Color.white;
	public float trailDuration = 0.1f;
	public float projectileScale = 1;
	public float trailWidth = 0.25f;
}
