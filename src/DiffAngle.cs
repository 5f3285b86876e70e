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
		// The shortest turn from the start is compared, so crossing 0/360 counts as a small turn.
		modDiff = Mathf.Abs (Mathf.DeltaAngle(AngleBrowes, curAngleBrowes));

		if (modDiff >= Angle)
		{
			if(Mathf.DeltaAngle(AngleBrowes, curAngleBrowes) < 0)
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
