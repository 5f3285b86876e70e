/*
 * Counts the objects carrying ObjectTag at start. Each such object that collides with this one
 * spawns an optional Explosion, raises CurrentCount and is destroyed, and Update switches the
 * interface to Win once all are collected.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour 
{
	public GameObject Explosion;
	public string ObjectTag;
	public bool ShowInfo = false;

	public int TotalCount;
	public int CurrentCount;

	///////////////////////////////////////////////////////////////////////////
	// Unity events
	///////////////////////////////////////////////////////////////////////////

	void Start ()
	{
		TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
	}
	
	void Update ()
	{
		if(ShowInfo)
			UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;
		// With no tagged objects TotalCount is 0, so the first frame already wins.
		if(CurrentCount >= TotalCount && UserInterface.Instance.Mode != InterfaceMode.Win)
		{
			UserInterface.Instance.Mode = InterfaceMode.Win;
		}
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == ObjectTag) 
		{
			if(Explosion != null)
			{
	      		Instantiate(Explosion, other.transform.position, other.transform.rotation);
			}
			CurrentCount ++;
			Destroy(other.gameObject);
		}
	}
}
