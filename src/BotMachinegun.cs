/*
 * Fires on its own, with no input. Update adds frame time and marks the gun ready once fireDelay
 * has built up. Fire then spawns one bullet at shotPoint with a random pitch and yaw spread,
 * pushes it forward with an impulse and plays a random shot clip.
 */
using UnityEngine;

public class BotMachinegun : MonoBehaviour
{
	public GameObject bulletPrefab;
	public Transform shotPoint;

	public float fireForce;
	public float fireDelay;
	public float fireSpread;

	public AudioClip[] shotClips;

	protected bool readyToFire;
	protected float timer;

	Transform tform;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Start ()
	{
		tform = transform;
	}
	
	protected virtual void Update ()
	{
		timer += Time.deltaTime;
		if(timer >= fireDelay)
		{
			readyToFire = true;
		}

		if(readyToFire)
		{
			Fire ();
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// Private methods
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Fire()
	{
		if(readyToFire)
		{
			readyToFire = false;
			// Zeroing the timer here makes each shot wait a full fireDelay, and since Fire runs in
			// the same frame readyToFire turns true, there is at most one shot per frame.
			timer = 0;

			// Float range includes both ends: spread 2 gives -2..2 degrees.
			float deltaY = Random.Range(-fireSpread, fireSpread);
			float deltaX = Random.Range(-fireSpread, fireSpread);
			
			Vector3 pos;
			if(shotPoint)
			{
				pos = shotPoint.position;
			}
			else
			{
				//HACK: muscle
				pos = tform.position + tform.forward + tform.right - tform.up;
			}
			Quaternion rot = Quaternion.Euler(tform.eulerAngles.x + deltaY, tform.eulerAngles.y + deltaX, 0);

			GameObject bullet = (GameObject)Instantiate(bulletPrefab, pos, rot);
			bullet.rigidbody.AddForce(bullet.transform.forward * fireForce, ForceMode.Impulse);
			if(shotClips.Length > 0)
			{
				AudioClip clip = shotClips[Random.Range(0, shotClips.Length)];
				if(clip)
					audio.PlayOneShot(clip);
			}
		}
	}
}
