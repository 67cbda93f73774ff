/*
 * A clip with its base volume, which AudioPlayer multiplies in, and distance settings.
 */
using UnityEngine;

public class AudioAsset : ScriptableObject
{
	public AudioClip clip;
	public float desiredVolume = 1f;
	public float minDistance = 1f;
	public float maxDistance = 500f;
}
