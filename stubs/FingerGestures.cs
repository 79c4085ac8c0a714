// Stand-in for the FingerGestures plug-in, as far as the game uses it: the swipe directions and a
// swipe event, which the host raises for a typed swipe.
public class FingerGestures
{
	public enum SwipeDirection
	{
		NONE,
		UP,
		DOWN,
		LEFT,
		RIGHT
	}

	public delegate void SwipeHandler(SwipeDirection direction);

	public static event SwipeHandler OnSwipe;

	public static void Swipe(SwipeDirection direction)
	{
		if (OnSwipe != null)
			OnSwipe(direction);
	}
}
