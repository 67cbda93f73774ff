/*
 * One robot shader look: colours, shininess, rim and hue-shift values, plus an autoGenerate flag.
 */
using UnityEngine;

[System.Serializable]
public class RobotShaderPreset
{
	public Color primary;
	public Color secondary;
	public Color decal;
	public Color specular1;
	public Color reflectionColor;
	public Color rim;
	public float shininess1;
	public float shininess2;
	public float rimPow;
	public float specular2HueShift;
	public bool autoGenerate;
}
