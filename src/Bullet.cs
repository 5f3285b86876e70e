/*
 * Removes itself after liveTime seconds, and on each collision damages the DestroyableObject on
 * the struck object's root, so hits on child colliders count, then turns its own collider into a
 * trigger.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public float liveTime;
	public int damage;

	float timer;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected virtual void Update ()
	{
		timer += Time.deltaTime;
		if(timer > liveTime)
		{
			Destroy(gameObject);
		}
	}

	protected virtual void OnCollisionEnter(Collision col)
	{
		DestroyableObject obj = col.transform.root.GetComponent<DestroyableObject>();
		if(obj)
		{
			obj.TakeDamage(damage);
		}
		gameObject.collider.isTrigger = true;
	}
}
