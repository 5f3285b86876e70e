/*
 * Player weapon that fires while fireButton is pressed or held. Update adds frame time and marks
 * the gun ready once fireDelay has built up. Fire then spawns a bullet at shotPoint with a random
 * pitch and yaw spread, pushes it with an impulse and plays a random shot clip.
 */
using UnityEngine;

public class Machinegun : MonoBehaviour
{
	public SmartButton fireButton;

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
		// The timer keeps growing while the button is idle, so the first press after a pause fires
		// at once.
		if(timer >= fireDelay)
		{
			readyToFire = true;
		}
		
		// Up and the other states fire nothing, and holding the button repeats one shot per
		// fireDelay.
		switch(fireButton.buttonState)
		{
			case SmartButton.ButtonState.Down:
			Fire ();
			break;
			
			case SmartButton.ButtonState.Stay:
			Fire ();
			break;
		}
	}
	
	///////////////////////////////////////////////////////////////////////////
	// Private methods
	///////////////////////////////////////////////////////////////////////////
	
	protected virtual void Fire()
	{//Инициализация выстрела
		if(readyToFire)
		{
			readyToFire = false;
			timer = 0;
			
			// Float range includes both ends: spread 1 gives -1..1 degrees.
			float deltaY = Random.Range(-fireSpread, fireSpread);
			float deltaX = Random.Range(-fireSpread, fireSpread);
			
			Vector3 pos;
			if(shotPoint)
			{
				pos = shotPoint.position;
			}
			else
			{//HACK: muscle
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
