/*
 * Shows or hides the letterbox over the given duration, depending on the mode, when triggered. The
 * letterbox is found by its tag on first use and cached.
 */
using UnityEngine;

public class TE_Letterbox : TriggeredEvent
{
    Letterbox _letterbox;
    Letterbox letterbox => _letterbox ?? (_letterbox = Hierarchy.GetComponentWithTag<Letterbox>("Letterbox"));

    public LetterBoxMode mode;
    public enum LetterBoxMode { Show, Hide };
    public float duration = 1f;

    public override void Trigger()
    {
        if (mode == LetterBoxMode.Show)
        {
            letterbox.Show(duration);
        }
        else if (mode == LetterBoxMode.Hide)
        {
            letterbox.Hide(duration);
        }
    }
}
