using UnityEngine;
using System.Collections;

public class DodgeSceneLowpass : MonoBehaviour 
{
	public AudioLowPassFilter lowPassFilter;
	public float lerpDuration = 1f;
	public int minFrequency = 200;
	public int maxFrequency = 22000;

	Timer timer;

	void OnEnable()
	{
		GameEvents.onDodgeSceneStart.Subscribe(OnDodgeSceneStart);
		GameEvents.onDodgeSceneStop.Subscribe(OnDodgeSceneStop);
	}

	void OnDisable()
	{
		GameEvents.onDodgeSceneStart.Unsubscribe(OnDodgeSceneStart);
		GameEvents.onDodgeSceneStop.Unsubscribe(OnDodgeSceneStop);
	}

	void OnDodgeSceneStart(DodgeSceneEvent e)
	{
		// Both coroutines are stopped first so Cut and Release never drive the cutoff at once.
		// Stopping by name works only because they are also started by name.
		StopCoroutine("Cut");
		StopCoroutine("Release");
		StartCoroutine("Cut");
	}

	void OnDodgeSceneStop(DodgeSceneEvent e)
	{
		StopCoroutine("Cut");
		StopCoroutine("Release");
		StartCoroutine("Release");
	}

	IEnumerator Cut()
	{
		Debug.Log("Start cut");
		timer = new Timer(lerpDuration);


		while(timer)
		{
			// Lerps from the current cutoff each frame, so an interrupted Cut leaves Release to
			// continue from wherever the filter got to.
			lowPassFilter.cutoffFrequency = Mathf.Lerp(lowPassFilter.cutoffFrequency, minFrequency, timer.progress);
			yield return null;
		}
	}

	IEnumerator Release()
	{
		Debug.Log("Start release");
		timer = new Timer(lerpDuration);
		while(timer)
		{
			lowPassFilter.cutoffFrequency = Mathf.Lerp(lowPassFilter.cutoffFrequency, maxFrequency, timer.progress);
			yield return null;
		}
	}
}
