//where a junction lets the runner turn
public enum AllowTurnDirection
{
	None,
	Left,
	Right,
	Both
}
