/*
 * Damages its target's DestroyableObject whenever it is within attackDistance and at least
 * attackDelay seconds have built up since the last hit, then lets the base class turn its health
 * bar to the camera.
 */
using UnityEngine;

public class Bot : HealthBarDO
{
	public Transform target;
	public float speed;

	public float attackDelay;
	public float attackDistance;
	public int damage;

	float timer;

	DestroyableObject targetDO;
	CharacterController character;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start()
	{
		base.Start();
		targetDO = target.GetComponent<DestroyableObject>();
		character = GetComponent<CharacterController>();
	}

	protected override void Update()
	{
		if(target)
		{
			timer += Time.deltaTime;
			if(Vector3.Distance(Tform.position, target.position) < attackDistance && timer >= attackDelay)
			{
				timer = 0;
				targetDO.TakeDamage(damage);
			}
		}
		base.Update();
	}
}
