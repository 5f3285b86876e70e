/*
 * Keeps every behaviour of the base controller and, after its setup, also fetches this object's
 * DestroyableObject.
 */
using UnityEngine;

public class FPS : FPC
{
	DestroyableObject destO;
	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	protected override void Start ()
	{
		base.Start ();
		destO = GetComponent<DestroyableObject>();
	}
}
