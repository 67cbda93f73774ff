/*
 * A GUIStyle stored as an asset, shared by reference across components.
 */
using UnityEngine;

public class GUIStyleAsset : ScriptableObject
{
	public GUIStyle guiStyle = new GUIStyle();
}
