/*
 * Base for image effects whose effectStrength can be faded over a duration by a coroutine that
 * lerps from the current value to a target.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class FadableImageEffect : ImageEffectBase
{
	public float effectStrength = 1;

	public Coroutine FadeStrength(float targetStrength, float duration)
	{
		// Stops any fade in progress so the new one replaces it.
		StopCoroutine("Fade");
		return StartCoroutine("Fade", new FadeInfo(targetStrength, duration));
	}

	System.Collections.IEnumerator Fade(FadeInfo info)
	{
		Timer timer = new Timer(info.duration, true);
		float start = effectStrength;
		while (timer)
		{
			effectStrength = Mathf.Lerp(start, info.targetValue, timer.progress);
			yield return null;
		}

		effectStrength = info.targetValue;
	}
}
