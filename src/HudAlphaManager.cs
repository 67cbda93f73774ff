/*
 * Base for a HUD fader that settles competing mode requests into one current mode. Each requester
 * holds one entry; every request or release re-ranks the entries by the priorities list and calls
 * ChangeMode only when the winner differs from currentMode. Subclasses override ChangeMode and use
 * Fade to animate IFadable alphas. The base ChangeMode stops all coroutines on this component so
 * fades from the old mode don't keep running.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public abstract class HudAlphaManager : MonoBehaviour {
	public enum Mode {
		Off,
        On,
        OnlyAV,
        OnlyNotifiers
	}

    private const float TIME_PER_UNIT = 1f;
    
    protected Mode currentMode;
    private Dictionary <MonoBehaviour, Mode> requests = new Dictionary <MonoBehaviour, Mode>();
    private readonly List <Mode> priorities = new List <Mode>() {
        Mode.Off,
        Mode.OnlyAV,
        Mode.OnlyNotifiers,
        Mode.On
    };

    public void RequestMode(MonoBehaviour requester, Mode mode) {
        if (!requests.ContainsKey(requester)) {
            requests.Add(requester, mode);
        } else {
            requests[requester] = mode;
        }

        ReevaluateRequests();
    }

    public void ReleaseMode(MonoBehaviour requester) {
        requests.Remove(requester);
        ReevaluateRequests();
    }

    private void ReevaluateRequests() {
        // Earlier in priorities wins, so Off beats every other request and On ranks lowest. With
        // no requests FirstOrDefault yields Off, the enum's first member.
        Mode mostImportant = requests.Select(kvp => kvp.Value).OrderBy(m => priorities.IndexOf(m)).FirstOrDefault();

        if (mostImportant != currentMode) {
            ChangeMode(mostImportant);
        }
    }

	protected virtual void ChangeMode(Mode to) {
        StopAllCoroutines();
        currentMode = to;
	}

    protected Coroutine Fade(IFadable fadable, float to) {
	    return StartCoroutine(_Fade(fadable, to));
    }

    private IEnumerator _Fade(IFadable fadable, float to) {
        float from = fadable.alpha;
        // Duration is the alpha distance at one unit per second: fading 0.25 to 1 takes 0.75 s.
        float time = Mathf.Abs(from - to) / TIME_PER_UNIT;
        Timer t = new Timer(time, true);
        while (t) {
            fadable.alpha = Mathf.Lerp(from, to, t.progress);
            yield return null;
        }
        // Sets the exact target, since the last lerp step may stop short of it.
        fadable.alpha = to;
    }
}
