using UnityEngine;

/// <summary>
/// Plain data holder for one touch. [Serializable] lets Unity save its public fields and show them
/// in the inspector.
/// </summary>
[System.Serializable]
public class Finger {
	public int 		fingerIndex;		// Index of the finger 
	public int 		touchCount; 		// Number of take at the last frame
	
	public Vector2 startPosition; 			// Position when touch begin
	public Vector2 complexStartPosition;		// Position when touch begin last complex gesture
	public Vector2 position; 			// Actual position
	public Vector2 deltaPosition; 		// Last delta position
	public Vector2 oldPosition; 		// Last Position
	
	public int 		tapCount; 			// Number of taps
	public float 	deltaTime;			// Time since last event
	public TouchPhase phase;			// Phase of the touch
	
	public EasyTouch.GestureType gesture;	// Current Gesture for this finger
	public GameObject pickedObject;		// Object picked
	public Camera pickedCamera;			// Camera for picked object
	
	public bool isGuiCamera;
}
