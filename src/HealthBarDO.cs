/*
 * A damageable object whose world-space health bar turns to face the main camera every frame. On
 * each hit that leaves it alive, the bar splits into green and red parts sized by the remaining
 * share of health.
 */
using UnityEngine;

public class HealthBarDO : DestroyableObject
{
	public Transform healthBar;
	
	public Transform HBGreen;
	public Transform HBRed;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Update ()
	{
		if(healthBar)
		{
			healthBar.LookAt(Camera.main.transform.position);
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	// Public methods
	///////////////////////////////////////////////////////////////////////////

	public override void Damage ()
	{
		base.Damage ();
		if(healthBar)
		{
			UpdateHealthBar();
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// Private methods
	///////////////////////////////////////////////////////////////////////////

	void UpdateHealthBar()
	{
		// Example: health 100 and currentHealth 40 give 0.4, so green gets z scale 0.4 at x 3 and
		// red gets z scale 0.6 at x -2.
		float percentOfHealth = (float)currentHealth / health;

		HBGreen.localScale = new Vector3(HBGreen.localScale.x, HBGreen.localScale.y, percentOfHealth);
		HBGreen.localPosition = new Vector3((1 - percentOfHealth) * 5, HBGreen.localPosition.y, HBGreen.localPosition.z);

		HBRed.localScale = new Vector3(HBRed.localScale.x, HBRed.localScale.y, 1f - percentOfHealth);
		HBRed.localPosition = new Vector3(-5f + (1 - percentOfHealth) * 5f, HBRed.localPosition.y, HBRed.localPosition.z);
	}
}
