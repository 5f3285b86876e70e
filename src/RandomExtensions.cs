/*
 * Extension methods that pick a uniformly random element of an array or sequence; an empty input
 * throws when indexed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class RandomExtensions
{
	public static T Rnd<T>(this T[] items)
	{
		return(items[Random.Range(0, items.Length)]);
	}
	
	public static T Rnd<T>(this IEnumerable<T> items)
	{
		return(items.ToList()[Random.Range(0, items.Count())]);
	}
}
