/*
 * Base class giving subclasses cached Transform and Rigidbody access: the first read of each
 * property fetches the component, and later reads reuse it.
 */
using UnityEngine;

public class PhysicalGameObject : MonoBehaviour
{
	Transform tform;
	Rigidbody rbody;
	///////////////////////////////////////////////////////////////////////////
	// Properties
	///////////////////////////////////////////////////////////////////////////
	
	public Transform Tform
	{
		get
		{
			if(!tform)
			{
				tform = transform;
			}
			return tform;
		}
	}
	
	public Rigidbody Rbody
	{
		get
		{
			if(!rbody)
			{
				rbody = rigidbody;
			}
			return rbody;
		}
	}
}
