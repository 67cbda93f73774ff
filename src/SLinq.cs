/*
 * LINQ-style extension methods for sequences, kept in their own namespace. Select, Where and Cast
 * are iterators, so they run only while their result is enumerated, and again on each enumeration.
 * Any, Count, First, FirstOrDefault, Foreach and ToDictionary walk the source at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SLinq
{
	public static class Enumerable
	{
		/// <summary>
		/// Asks the enumerator for one element only and then disposes it, so an endless sequence
		/// still returns.
		/// </summary>
		public static bool Any<T>(this IEnumerable<T> source)
		{
			using (IEnumerator<T> e = source.GetEnumerator())
				return e.MoveNext();
		}

		/// <summary>
		/// An item that is not a TResult throws InvalidCastException when enumeration reaches it,
		/// not when Cast is called.
		/// </summary>
		public static IEnumerable<TResult> Cast<TResult>(this IEnumerable source)
		{
			foreach (object item in source)
				yield return (TResult)item;
		}

		public static int Count<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			int count = 0;
			foreach (T item in source)
				if (predicate(item))
					count++;
			return count;
		}

		/// <summary>
		/// An empty sequence throws; FirstOrDefault below returns default(T), such as null or 0,
		/// instead.
		/// </summary>
		public static T First<T>(this IEnumerable<T> source)
		{
			foreach (T item in source)
				return item;
			throw new InvalidOperationException("Sequence contains no elements");
		}

		public static T FirstOrDefault<T>(this IEnumerable<T> source)
		{
			foreach (T item in source)
				return item;
			return default(T);
		}

		public static void Foreach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
				action(item);
		}

		public static T Random<T>(this IEnumerable<T> source)
		{
			return source.PickRandom();
		}

		public static IEnumerable<TResult> Select<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		{
			foreach (T item in source)
				yield return selector(item);
		}

		/// <summary>
		/// A repeated key, such as two items both mapping to 3, makes Dictionary.Add throw
		/// ArgumentException, and the partly built dictionary is never returned.
		/// </summary>
		public static Dictionary<TKey, TValue> ToDictionary<T, TKey, TValue>(this IEnumerable<T> source, Func<T, TKey> key, Func<T, TValue> value)
		{
			Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
			foreach (T item in source)
				dict.Add(key(item), value(item));
			return dict;
		}

		public static IEnumerable<T> Where<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			foreach (T item in source)
				if (predicate(item))
					yield return item;
		}
	}
}
