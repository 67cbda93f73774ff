/*
 * Starts a screen fade-out one frame after being triggered, without waiting for it to finish.
 */
using UnityEngine;
using System.Collections;

public class TE_FadeOut : TriggeredEvent
{
    public float duration = 1f;

    public override void Trigger()
    {
        StartCoroutine ("WaitAndFade");
    }

    IEnumerator WaitAndFade()
    {
        yield return null;
        FaderOnGUI.FadeOut(duration);
    }
}
