/// <summary>
/// Enemy movement patterns; the Game scene gives each enemy prefab one of them in its Enemy
/// component's moveDir.
/// </summary>
public enum MovementType {
	Straight,
	Sinusoidal_Rotating,
	Sinusoidal,
	Diagonal
}
