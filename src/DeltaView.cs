using UnityEngine;

/// <summary>
/// Drag-to-look on the right half of the screen: delta is this frame's turn in degrees, x yaw and
/// y pitch.
/// </summary>
public class DeltaView : MonoBehaviour
{
	public Vector2 delta;
	public float sensitivity = 0.2f;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Update ()
	{
		delta = Vector2.zero;
		foreach(Touch touch in Input.touches)
		{
			// Pitch is turned over, so dragging up looks up.
			if(touch.phase == TouchPhase.Moved && touch.position.x > Screen.width * 0.5f)
				delta = new Vector2(touch.deltaPosition.x * sensitivity, -touch.deltaPosition.y * sensitivity);
		}
	}
}
