/*
 * Serializable record pairing two string keys with two textures; it has no behavior.
 */
using UnityEngine;

[System.Serializable]
public class GridItem
{
	public string nameKey;
	public string descriptionKey;
	public Texture2D icon;
	public Texture2D tagIcon;
}
