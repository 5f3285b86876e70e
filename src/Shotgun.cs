/*
 * Player weapon that fires a burst of bulletsPerShot bullets per press. Update adds frame time and
 * marks the gun ready once fireDelay has built up. Fire gives each bullet its own random spread
 * while keeping the object's roll, pushes it with an impulse and plays a shot clip.
 */
using UnityEngine;

public class Shotgun : MonoBehaviour
{
	public SmartButton fireButton;

	public GameObject bulletPrefab;
	public Transform shotPoint;

	public float fireForce;
	public float fireDelay;
	public float fireSpread;
	public int bulletsPerShot;
	
	public AudioClip[] shotClips;

	bool readyToFire;
	float timer;

	Transform tform;
	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start ()
	{
		tform = transform;
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer >= fireDelay)
		{
			readyToFire = true;
		}

		// Only Down fires, so holding the button gives no repeat, and each burst needs a fresh
		// press after the delay.
		switch(fireButton.buttonState)
		{
			case SmartButton.ButtonState.Down:
			Fire ();
			break;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// Private methods
	///////////////////////////////////////////////////////////////////////////
	
	void Fire()
	{
		if(readyToFire)
		{
			readyToFire = false;
			timer = 0;

			for(int i = 0; i < bulletsPerShot; i ++)
			{
				float deltaY = Random.Range(-fireSpread, fireSpread);
				// Horizontal spread is twice the vertical: spread 2 gives yaw -4..4 and pitch
				// -2..2.
				float deltaX = Random.Range(-fireSpread * 2, fireSpread * 2);

				Vector3 pos;
				if(shotPoint)
				{
					pos = shotPoint.position;
				}
				else
				{//HACK: muscle
					pos = tform.position + tform.forward + tform.right - tform.up;
				}
				Quaternion rot = Quaternion.Euler(tform.eulerAngles.x + deltaY, tform.eulerAngles.y + deltaX, tform.eulerAngles.z);

				GameObject bullet = (GameObject)Instantiate(bulletPrefab, pos, rot);
				bullet.rigidbody.AddForce(bullet.transform.forward * fireForce, ForceMode.Impulse);
				// This runs once per bullet, so a burst of 5 plays 5 clips.
				if(shotClips.Length > 0)
				{
					AudioClip clip = shotClips[Random.Range(0, shotClips.Length)];
					if(clip)
						audio.PlayOneShot(clip);
				}
			}
		}
	}
}
