/*
 * Builds a table from name to style on Awake, so the lookup is empty before then.
 */
using System.Collections.Generic;
using UnityEngine;

// Style assets looked up by asset name.
public class GUIStyleList : MonoBehaviour
{
	public GUIStyleAsset[] styles = new GUIStyleAsset[0];
	public readonly Dictionary<string, GUIStyleAsset> lookup = new Dictionary<string, GUIStyleAsset>();

	void Awake()
	{
		// When assets share a name, only the last one in the array is kept.
		foreach (GUIStyleAsset style in styles)
			lookup[style.name] = style;
	}
}
