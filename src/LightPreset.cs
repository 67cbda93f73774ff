/*
 * Serializable settings for one light: its transform, intensity, color and range.
 */
using UnityEngine;

[System.Serializable]
public class LightPreset {
	public Transform trans;
	public float intensity;
	public Color color;
	public float range;
}
