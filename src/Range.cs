/*
 * Checks whether two points are between minDistance and maxDistance apart, with both ends
 * included.
 */
using System;
using UnityEngine;

[Serializable]
public class Range
{
	public float minDistance;
	public float maxDistance;

	public Range(float minDistance, float maxDistance)
	{
		this.minDistance = minDistance;
		this.maxDistance = maxDistance;
	}

	public bool InRange(Vector3 a, Vector3 b)
	{
		// Squared lengths are compared, so no square root is taken.
		float d = (a - b).sqrMagnitude;
		return d >= minDistance * minDistance && d <= maxDistance * maxDistance;
	}
}
