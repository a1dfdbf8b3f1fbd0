// A projectile that does not turn flies straight.
public enum TrajectoryType {
	Straight,
	Homing,
	Curve,
	Sine
}
