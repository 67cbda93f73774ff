/*
 * Hides all listed triggers, then cycles through them forever in list order: fade in, wait for
 * swapTime or an interaction, then fade out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwapKaiju : MonoBehaviour {

	public List<KaijuInfoPopupTrigger> kaiju;
	public float swapTime = 10.0f;

	IEnumerator Start ()
	{
		foreach (var trig in kaiju)
		{
			trig.Off();
		}
		
		while (true)
		{
			foreach (var trig in kaiju)
			{
				yield return trig.FadeIn();
				yield return trig.WaitForSwapOrInteraction(swapTime);
				yield return trig.FadeOut();
			}
			
			// Keeps an empty list from looping forever within one frame.
			yield return null;
		}
	}
}
