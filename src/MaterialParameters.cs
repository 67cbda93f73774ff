/*
 * A serializable pair of colors, reflection and specular, both set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class MaterialParameters
{
	public Color reflectionColor;
	public Color specularColor;

	public MaterialParameters(Color reflectionColor, Color specularColor)
	{
		this.reflectionColor = reflectionColor;
		this.specularColor = specularColor;
	}
}
