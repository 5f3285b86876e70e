/*
 * Returns an element of Objects by index, or null when the index is out of range, so GetRandom on
 * an empty array returns null.
 */
using UnityEngine;

public class RandomFactory
{
	public GameObject[] Objects;

	///////////////////////////////////////////////////////////////////////////
	// Public methods
	///////////////////////////////////////////////////////////////////////////

	public GameObject Get(int i)
	{
		if(i >= 0 && i < Objects.Length)
			return Objects[i];
		return null;
	}
	
	public GameObject GetRandom()
	{
		return Get(Random.Range(0, Objects.Length));
	}
}
