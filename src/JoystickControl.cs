using UnityEngine;

/// <summary>
/// Touch joystick on the left quarter of the screen: joyPosition is the finger's offset from where
/// it touched down over radius, x right and y forward, at most 1 long.
/// </summary>
public class JoystickControl : MonoBehaviour
{
	public Vector2 joyPosition;
	public float radius = 100f;

	int fingerId = -1;
	Vector2 origin;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Update ()
	{
		foreach(Touch touch in Input.touches)
		{
			// The left quarter ends where FPC puts the jump button.
			if(fingerId < 0 && touch.phase == TouchPhase.Began && touch.position.x < Screen.width * 0.25f)
			{
				fingerId = touch.fingerId;
				origin = touch.position;
			}
			if(touch.fingerId != fingerId)
				continue;

			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				fingerId = -1;
				joyPosition = Vector2.zero;
			}
			else
			{
				joyPosition = (touch.position - origin) / radius;
				if(joyPosition.magnitude > 1)
					joyPosition = joyPosition / joyPosition.magnitude;
			}
		}
	}
}
