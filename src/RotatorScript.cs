/*
 * Spins this object about RotateVector at Speed degrees per second, around either its renderer's
 * world bounds center or its own pivot, depending on BoundsCenterMode.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour
{
	public bool BoundsCenterMode;
	public float Speed = 1f;
	public Vector3 RotateVector = Vector3.up;
	
	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (BoundsCenterMode)
			transform.RotateAround (renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
		else
			transform.RotateAround (transform.position, RotateVector, Speed * Time.deltaTime);
	}
}
