/*
 * Awake records the component in a static field, and PlaySound then looks through its sounds for
 * the first clip with the given name and plays it through the AudioSource that RequireComponent
 * adds.
 */
using UnityEngine;

/// <summary>
/// Plays the scene's named sounds through its AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
	public AudioClip[] sounds;

	static SoundPlayer instance;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Awake ()
	{
		instance = this;
	}

	///////////////////////////////////////////////////////////////////////////
	// Public methods
	///////////////////////////////////////////////////////////////////////////

	public static void PlaySound(string name)
	{
		// A name with no match plays nothing.
		foreach(AudioClip clip in instance.sounds)
		{
			if(clip.name == name)
			{
				instance.audio.PlayOneShot(clip);
				return;
			}
		}
	}
}
