/// <summary>
/// Pickup kinds; the Game scene builds one powerup prefab per kind in this same order, so index 1
/// is Bomb.
/// </summary>
public enum PowerupType {
	Shield,
	Bomb,
	Missiles,
	Beam,
	Cannon
}
