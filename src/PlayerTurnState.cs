//the turn the runner picked at a junction
public enum PlayerTurnState
{
	None,
	Left,
	Right
}
