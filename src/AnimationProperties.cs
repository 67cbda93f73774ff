/*
 * Per-clip fade-in time and base speed for the Animation in anim, found by clip name.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationProperties : MonoBehaviour
{
	[System.Serializable]
	public class ClipProperties
	{
		public string name;
		public float fadeInTime = 0.3f;
		public float speed = 1f;
	}

	public Animation anim;
	public List<ClipProperties> clips = new List<ClipProperties>();

	public float GetFadeInTime(string clipName)
	{
		ClipProperties p = clips.Find(c => c.name == clipName);
		// Clips that are not listed fall back to the same 0.3 default.
		return p != null ? p.fadeInTime : 0.3f;
	}

	public void MultiplyAllSpeed(float multiplier)
	{
		foreach (ClipProperties p in clips)
		{
			// Listed clips that the animation lacks are skipped; speed is base times multiplier,
			// e.g. 1.5 × 2 = 3.
			AnimationState s = anim[p.name];
			if (s != null)
				s.speed = p.speed * multiplier;
		}
	}
}
