using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Time.timeScale becomes the product of every requester's scale, so 0.5 and 0.2 together give 0.1,
/// and no requesters give 1.
/// </summary>
public static class TimeManager
{
	static readonly Dictionary<object, float> modifiers = new Dictionary<object, float>();

	/// <summary>
	/// The requester is the key, so a second call replaces its earlier scale instead of stacking.
	/// </summary>
	public static void AddTimeModifier(object requester, float scale)
	{
		modifiers[requester] = scale;
		Apply();
	}

	public static void RemoveTimeModifier(object requester)
	{
		modifiers.Remove(requester);
		Apply();
	}

	static void Apply()
	{
		float scale = 1f;
		foreach (float m in modifiers.Values)
			scale *= m;
		Time.timeScale = scale;
	}
}
