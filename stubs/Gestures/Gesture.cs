// Stand-in for the touch-gesture library's Gesture (swipe event); the host raises swipes with Gesture.RaiseSwipe.
using UnityEngine;

// One swipe: its direction in screen units (x right, y up) and the finger index (0 = first finger).
public class SwipeInfo
{
	public Vector2 direction;
	public int index;

	public SwipeInfo(Vector2 direction, int index = 0)
	{
		this.direction = direction;
		this.index = index;
	}
}

// A component too, so the "Gesture" prefab can carry it; the event is static as the game uses it.
public class Gesture : MonoBehaviour
{
	public delegate void SwipeEHandler(SwipeInfo sw);

	public static event SwipeEHandler onSwipeE;

	static Gesture()
	{
		Host.Resetting += () => onSwipeE = null;
	}

	// Host side: deliver a swipe to every subscriber.
	public static void RaiseSwipe(Vector2 direction, int index = 0)
	{
		onSwipeE?.Invoke(new SwipeInfo(direction, index));
	}
}
