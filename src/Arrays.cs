/*
 * Random picks from collections, and stepping through an enum's values.
 */
using System.Collections.Generic;

public static class Arrays
{
	public static T PickRandom<T>(this IEnumerable<T> items)
	{
		// Sequences that are not lists are copied so they can be indexed.
		IList<T> list = items as IList<T> ?? new List<T>(items);
		// The upper bound of the integer Range is exclusive, so every index from 0 to Count-1 can
		// come up.
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public static T PickRandomAndRemove<T>(this List<T> list)
	{
		int i = UnityEngine.Random.Range(0, list.Count);
		T item = list[i];
		list.RemoveAt(i);
		return item;
	}

	public static System.Enum CycleEnum(this System.Enum value, int step = 1)
	{
		System.Array values = System.Enum.GetValues(value.GetType());
		int i = System.Array.IndexOf(values, value);
		// Steps by position in GetValues order, not by numeric value, e.g. step -1 gives the value
		// declared before.
		return (System.Enum)values.GetValue(Math.Wrap(i + step, 0, values.Length));
	}
}
