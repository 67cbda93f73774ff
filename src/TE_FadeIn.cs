/*
 * Starts a screen fade-in one frame after being triggered, without waiting for it to finish.
 */
using UnityEngine;
using System.Collections;

public class TE_FadeIn : TriggeredEvent
{
    public float duration = 1f;

    public override void Trigger()
    {
        StartCoroutine ("WaitAndFade");
    }

    IEnumerator WaitAndFade()
    {
        yield return null;
        FaderOnGUI.FadeIn(duration);
    }
}
