/*
 * Subscribes to FingerGestures.OnSwipe only while the component is enabled, so a disabled object
 * gets no swipes. Each swipe calls the one action that matches its direction, and a direction
 * whose action is still null is ignored.
 */
using UnityEngine;

/// <summary>
/// Turns FingerGestures swipes into the four calls CharacterControl sets.
/// </summary>
public class MobileInput : MonoBehaviour
{
	public System.Action FingerUp;
	public System.Action FingerDown;
	public System.Action FingerLeft;
	public System.Action FingerRight;

	void OnEnable()
	{
		FingerGestures.OnSwipe += HandleSwipe;
	}

	void OnDisable()
	{
		FingerGestures.OnSwipe -= HandleSwipe;
	}

	void HandleSwipe(FingerGestures.SwipeDirection direction)
	{
		// At most one action runs per swipe, and any other direction calls nothing.
		if (direction == FingerGestures.SwipeDirection.UP && FingerUp != null)
			FingerUp();
		else if (direction == FingerGestures.SwipeDirection.DOWN && FingerDown != null)
			FingerDown();
		else if (direction == FingerGestures.SwipeDirection.LEFT && FingerLeft != null)
			FingerLeft();
		else if (direction == FingerGestures.SwipeDirection.RIGHT && FingerRight != null)
			FingerRight();
	}
}
