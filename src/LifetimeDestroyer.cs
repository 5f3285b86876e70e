/*
 * Destroys its game object once more than LifeTime seconds have built up, and the timer stops
 * growing at that point.
 */
using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour
{
	public float LifeTime;

	float timer;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start ()
	{
	
	}
	
	void Update ()
	{
		if(timer > LifeTime)
		{
			Destroy(gameObject);
		}
		else
		{
			timer += Time.deltaTime;
		}
	}
}
