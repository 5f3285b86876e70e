using UnityEngine;

/// <summary>
/// Limits yaw to ±Angle degrees around the starting heading.
/// </summary>
public class DiffAngle : MonoBehaviour
{
	public int Angle = 60;
	float AngleBrowes;
	float curAngleBrowes;
	float modDiff;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start()
	{
		AngleBrowes = transform.eulerAngles.y;
	}

	void Update()
	{
		curAngleBrowes = transform.eulerAngles.y;
		// Raw 0..360 values are compared, so crossing 0/360 looks like a jump of nearly 360.
		modDiff = Mathf.Abs (curAngleBrowes - AngleBrowes);

		if (modDiff >= Angle)
		{
			if(curAngleBrowes < AngleBrowes)
			{
				// Clamps to the edge on the side the heading moved to.
				curAngleBrowes = AngleBrowes - Angle;
			}
			else
			{
				curAngleBrowes = AngleBrowes + Angle;
			}
			transform.eulerAngles = new Vector3(transform.eulerAngles.x,curAngleBrowes,transform.eulerAngles.z);
		}
	}
}
