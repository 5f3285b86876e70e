using UnityEngine;

/// <summary>
/// On-screen button: Down on the frame a touch begins inside ControlRect, Stay while it is held
/// there, Up when it ends there, and at rest with no touch on it.
/// </summary>
public class SmartButton : MonoBehaviour
{
	public enum ButtonState
	{
		None,
		Down,
		Stay,
		Up
	}

	public Rect ControlRect;
	public ButtonState buttonState;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Start ()
	{
		buttonState = ButtonState.None;
	}

	protected virtual void Update ()
	{
		buttonState = ButtonState.None;
		foreach(Touch touch in Input.touches)
		{
			// Touches count from the bottom left, the rect from the top left.
			if(!ControlRect.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
				continue;
			switch(touch.phase)
			{
				case TouchPhase.Began:
				buttonState = ButtonState.Down;
				break;

				case TouchPhase.Moved:
				case TouchPhase.Stationary:
				buttonState = ButtonState.Stay;
				break;

				default:
				buttonState = ButtonState.Up;
				break;
			}
		}
	}
}
