/*
 * Keeps one value of type T for each owning Unity object. SetValue adds or overwrites the owner's
 * entry, ReleaseValue removes it, and both log the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagedParameter<T>
{
	public Dictionary<Object, T> values = new Dictionary<Object, T>();
	
	public void SetValue(T value, Object owner)
	{	
		Debug.Log("SetValue: " + value + "\t" + owner);

		if (values.ContainsKey(owner))
		{
			values[owner] = value;
		}
		else
		{
			values.Add(owner, value);
		} 
	}
	
	public void ReleaseValue(Object owner)
	{
		Debug.Log("ReleaseValue: " + owner);
		// Releasing an owner that has no entry changes nothing.
		values.Remove(owner);
	}
}
