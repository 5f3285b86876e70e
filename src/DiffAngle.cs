using UnityEngine;

/// <summary>
/// Limits yaw to ±Angle degrees around the starting heading.
/// </summary>
public class DiffAngle : MonoBehaviour
{
	public int Angle = 60;
	float startAngle;
	float currentAngle;
	float modDiff;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start()
	{
		startAngle = transform.eulerAngles.y;
	}

	void Update()
	{
		currentAngle = transform.eulerAngles.y;
		// The shortest turn from the start is compared, so crossing 0/360 counts as a small turn.
		float turn = Mathf.DeltaAngle(startAngle, currentAngle);
		modDiff = Mathf.Abs (turn);

		if (modDiff >= Angle)
		{
			if(turn < 0)
			{
				// Clamps to the edge on the side the heading moved to.
				currentAngle = startAngle - Angle;
			}
			else
			{
				currentAngle = startAngle + Angle;
			}
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,currentAngle,transform.eulerAngles.z);
		}
	}
}
