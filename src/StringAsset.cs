/*
 * ScriptableObject asset holding one string, which ToString returns unchanged.
 */
using UnityEngine;

public class StringAsset : ScriptableObject
{
	public string value;

	public override string ToString()
	{
		return value;
	}
}
