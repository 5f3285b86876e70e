/*
 * Weapon driven by fireButton. A press zooms the camera to 45 degrees and plays the first Bow
 * animation, holding the button sways the aim, and the release fires one bullet with spread, plays
 * the second animation and resets the view to 60. A one-second AnimationPlayTime countdown then
 * stops the first animation and shows statStrela again.
 */
using UnityEngine;

public class Pistol : MonoBehaviour
{
	public SmartButton fireButton;

	public GameObject bulletPrefab;
	public GameObject statStrela;

	private float AnimationPlayTime = 0.0f;	
	public GameObject Bow;
	
	public AnimationClip animhit;
	public AnimationClip animhit2;
	private string hit;
	private string hit2;

	public Transform shotPoint;

	public float fireForce;
	public float fireDelay;
	public float fireSpread;
	
	public AudioClip[] shotClips;
	public AudioClip[] shotCracks;

	private float cur;
	private float cur2;
	
	bool readyToFire;
	bool tachFire;
	bool tachZoom;
	float timer;
	//------------
	Transform tform;
	//------------
	
	void Start ()
	{
		hit = animhit.name;
		hit2 = animhit2.name;
		tform = transform;
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		if(timer >= fireDelay)
		{
			readyToFire = true;
		}
		
		switch(fireButton.buttonState)
		{//Инициализация
			case SmartButton.ButtonState.Down:
				// Clears any pending shot, so each press starts a fresh zoom cycle.
				tachFire = false;
				Zoom ();
			tachZoom = true;
				break;
		
			case SmartButton.ButtonState.Up:
                // Only a release that follows a press queues a shot, and tachZoom keeps a stray Up
                // from firing.
                if(tachZoom)
                { 
			  	  tachZoom = false;
				  tachFire = true;
				}
				break;
		
			case SmartButton.ButtonState.Stay:
                // Integer Random.Range excludes its top, so the offsets are -2 to 1 degrees. The
                // Lerp moves only a deltaTime share toward them, which gives slow sway while the
                // button is held.
                cur = Random.Range(-2,2);
                cur2 = Random.Range(-2,2);
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(transform.eulerAngles.x + cur, transform.eulerAngles.y + cur2, transform.eulerAngles.z)), Time.deltaTime * 1f);
				break;
		}
		
		if(tachFire)
		{//Если отпущена кнопка - стреляем
				Fire ();
				tachFire = false;
                tachZoom = false;
		}


		if (AnimationPlayTime > 0) {
			AnimationPlayTime -= Time.deltaTime;
		}
		// This runs every frame while the countdown is spent, so statStrela stays shown between
		// shots.
		if (AnimationPlayTime <= 0) {
			Bow.animation.Stop(hit);
			statStrela.SetActive(true);
		}
	}
	
	void Zoom()
	{//устанавливаем ФОВ (бинокль), проигрываем анимацию
		gameObject.camera.fieldOfView = 45;
		Bow.animation.wrapMode = WrapMode.Clamp;
		Bow.animation.Play(hit,PlayMode.StopAll);
		AnimationPlayTime = 1.0f;
		if(shotCracks.Length > 0)
		{//Звук зума
			AudioClip clip = shotCracks[Random.Range(0, shotCracks.Length)];
			if(clip)
				audio.PlayOneShot(clip);
		}
	}

	void Fire()
	{//стреляем, анимация выпускания камушка, ФОВ - по умолчанию
		// The view resets even when readyToFire is false, so a release before fireDelay has passed
		// ends the zoom with no shot.
		gameObject.camera.fieldOfView = 60;
		if(readyToFire)
		{
			readyToFire = false;
			timer = 0;
			
			float deltaY = Random.Range(-fireSpread, fireSpread);
			float deltaX = Random.Range(-fireSpread, fireSpread);
			statStrela.SetActive(false);
			Bow.animation.wrapMode = WrapMode.Clamp;
			Bow.animation.Play(hit2,PlayMode.StopAll);
			AnimationPlayTime = 1.0f;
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
			if(shotClips.Length > 0)
			{//Звук выстрела
				AudioClip clip = shotClips[Random.Range(0, shotClips.Length)];
				if(clip)
					audio.PlayOneShot(clip);
			}
		}
	}
}
