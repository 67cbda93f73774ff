/*
 * Pairs a coroutine handle with a plain completed flag.
 */
using UnityEngine;

public class CoSet
{
	public Coroutine func;
	public bool completed;
}
