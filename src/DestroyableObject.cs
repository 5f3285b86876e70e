using UnityEngine;

/// <summary>
/// Health holder; PlayOneShot needs the AudioSource this attribute enforces.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class DestroyableObject : PhysicalGameObject
{
	public int health;
	public int currentHealth;

	public bool isDeath;

	public AudioClip[] damageClips;
	public AudioClip[] deathClips;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Start ()
	{
		// Health is refilled at Start, so currentHealth set beforehand is overwritten.
		currentHealth = health;
	}

	///////////////////////////////////////////////////////////////////////////
	// Public methods
	///////////////////////////////////////////////////////////////////////////

	public virtual void TakeDamage(int damage)
	{
		// A dead object takes no more hits, so Kill and its death sound run once.
		if(isDeath)
		{
			return;
		}
		// Damage is not capped, so a killing hit can take health below zero.
		currentHealth -= damage;
		if(currentHealth <= 0)
		{
			Kill ();
		}
		else
		{
			Damage ();
		}
	}

	public virtual void Damage()
	{
		if(damageClips.Length > 0)
		{
			// Random.Range with int bounds excludes the top, so any clip index is valid.
			AudioClip clip = damageClips[Random.Range(0, damageClips.Length)];
			// Empty slots in the array are skipped silently.
			if(clip)
				audio.PlayOneShot(clip);
		}
	}

	public virtual void Kill()
	{
		if(deathClips.Length > 0)
		{
			AudioClip clip = deathClips[Random.Range(0, deathClips.Length)];
			if(clip)
				audio.PlayOneShot(clip);
		}
		// Only sets the flag; the object is not removed here.
		isDeath = true;
	}
}
