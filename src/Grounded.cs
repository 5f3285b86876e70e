/*
 * Only stores its own transform at start, and its Update does nothing each frame.
 */
using UnityEngine;

public class Grounded : MonoBehaviour
{
	Transform startTrans;
	Transform curTrans;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start ()
	{
		startTrans = gameObject.transform;
	}

	void Update ()
	{

	}

}
