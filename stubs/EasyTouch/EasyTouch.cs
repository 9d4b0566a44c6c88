// EasyTouch replacement: reads the engine's touches each frame and raises the gesture events that src/ listens to.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public enum GestureType { Tap, Drag, Swipe, None, LongTap, Pinch, Twist, Cancel, Acquisition }

	public delegate void GestureHandler(Gesture gesture);

	public static event GestureHandler On_TouchStart;
	public static event GestureHandler On_TouchDown;
	public static event GestureHandler On_TouchUp;
	public static event GestureHandler On_SimpleTap;
	public static event GestureHandler On_PinchIn;
	public static event GestureHandler On_PinchOut;

	// A touch that moves less than this many pixels and lifts within longTapTime seconds is a tap.
	public float stationaryTolerance = 15f;
	public float longTapTime = 1f;

	readonly Finger finger = new Finger();
	float pinchLength = -1f;

	void Update()
	{
		int count = Input.touchCount;
		if (count >= 2)
		{
			Touch a = Input.GetTouch(0), b = Input.GetTouch(1);
			float length = (a.position - b.position).magnitude;
			finger.gesture = GestureType.Pinch;
			if (pinchLength >= 0f && length != pinchLength)
				Raise(length < pinchLength ? On_PinchIn : On_PinchOut, (a.position + b.position) / 2f, Vector2.zero);
			pinchLength = length;
			return;
		}
		pinchLength = -1f;
		if (count == 0)
			return;
		Touch t = Input.GetTouch(0);
		finger.phase = t.phase;
		finger.deltaPosition = t.deltaPosition;
		finger.position = t.position;
		switch (t.phase)
		{
			case TouchPhase.Began:
				finger.startPosition = t.position;
				finger.deltaTime = 0f;
				finger.gesture = GestureType.None;
				Raise(On_TouchStart, t.position, Vector2.zero);
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				finger.deltaTime += Time.deltaTime;
				if ((t.position - finger.startPosition).magnitude > stationaryTolerance && finger.gesture == GestureType.None)
					finger.gesture = GestureType.Drag;
				Raise(On_TouchDown, t.position, t.deltaPosition);
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				Raise(On_TouchUp, t.position, t.deltaPosition);
				if (t.phase == TouchPhase.Ended && finger.gesture == GestureType.None && finger.deltaTime < longTapTime)
				{
					finger.gesture = GestureType.Tap;
					Raise(On_SimpleTap, t.position, Vector2.zero);
				}
				break;
		}
	}

	static void Raise(GestureHandler handler, Vector2 position, Vector2 delta)
	{
		if (handler != null)
			handler(new Gesture { position = position, deltaPosition = delta });
	}
}

/// <summary>
/// This Gesture carries only position and deltaPosition. EasyTouch's Gesture also carries the
/// finger index, touch count and swipe data.
/// </summary>
public class Gesture
{
	public Vector2 position;
	public Vector2 deltaPosition;

	public bool IsInRect(Rect rect)
	{
		return rect.Contains(position);
	}
}

/// <summary>
/// An empty component here, unlike EasyTouch's EasyJoystick, which draws a virtual joystick and
/// reports its axes.
/// </summary>
public class EasyJoystick : MonoBehaviour
{
}
