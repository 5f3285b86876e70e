/*
 * The player's health. A killing hit also switches the interface to Loose and plays the loose
 * sound, and Update adds regeneration to currentHealth every regenDelay seconds.
 */
using UnityEngine;

public class PlayerDestroyableObject : DestroyableObject
{
	public float regenDelay;
	public int regeneration;
	float timer;

	///////////////////////////////////////////////////////////////////////////
	// Overrided methods
	///////////////////////////////////////////////////////////////////////////

	public override void Kill()
	{
		// Does not call base.Kill; it plays the death sound and sets isDeath itself.
		if(deathClips.Length > 0)
		{
			AudioClip clip = deathClips[Random.Range(0, deathClips.Length)];
			if(clip)
				audio.PlayOneShot(clip);
		}
		UserInterface.Instance.Mode = InterfaceMode.Loose;
		SoundPlayer.PlaySound("loose");
		isDeath = true;
	}
	
	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Update()
	{
		if(timer >= regenDelay)
		{
			timer = 0f;
			// Nothing caps the gain at health and the check ignores isDeath, so currentHealth can
			// rise past health and after death.
			currentHealth += regeneration;
		}
		else
		{
			timer += Time.deltaTime;
		}
	}
}
