/*
 * One weighted slot of the camera blend, holding a current script and, during a cross-fade, a
 * second script it moves toward. Transitions run as coroutines on the owning MonoBehaviour. A new
 * CrossFade waits while fading is set, so the fades queued on one layer run one after another.
 * GetPositionAndLookVector reports the blended pose that CameraControl mixes by weight.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraLayer {
	
	
	CameraScript current;
	
	CameraScript crossFadeScript;
	
	public float weight;
	public int layerNumber;
	
	/// <summary>
	/// 0 means only current is used; while cross-fading it is the eased share of crossFadeScript in
	/// the blend.
	/// </summary>
	float crossfadeFrac;
	public bool fading;
	
	MonoBehaviour coroutineRunner;
	
	public CameraLayer( MonoBehaviour runner, int number ){
		coroutineRunner = runner;
		layerNumber = number;
	}
	
	public Coroutine CrossFade(CameraScript r, float duration, EasingType t, bool useTimeScale){
		return coroutineRunner.StartCoroutine(CrossFadeImpl(r,duration,t,useTimeScale));
	}
	
	IEnumerator CrossFadeImpl(CameraScript r, float duration, EasingType t, bool useTimeScale){
		
		if(r)
			r.StartMoving();
		
		while(fading){
			yield return null;
		}
		
		// Three cases: an empty layer takes r and fades its weight up to 1; a null r fades the
		// weight to 0, which clears the layer; otherwise the scripts themselves are cross-faded at
		// unchanged weight.
		if(current == null && r != null){
			current = r;
			yield return coroutineRunner.StartCoroutine(FadeLayer(1f,duration,useTimeScale));
		}else if(current != null && r == null){
			yield return coroutineRunner.StartCoroutine(FadeLayer(0f,duration,useTimeScale));
		}else {
			yield return coroutineRunner.StartCoroutine(CrossFadeScript(r,duration,t,useTimeScale));
		}
	}
	
	
	
	public Coroutine HardCut(CameraScript c){
		if(c)
			c.StartMoving();
		ForceTo(c);
		// A cut takes effect at once, so there is nothing to wait on and null is returned.
		return null;
	}
	
	void ForceTo(CameraScript c){
		if(current)
			current.StopMoving();
		if(crossFadeScript)
			crossFadeScript.StopMoving();
		
		current = c;
		crossfadeFrac = 0;
		crossFadeScript = null;
		fading = false;
		// Any script gets full weight immediately, and null empties the layer.
		weight = c == null ? 0 : 1;
	}
	
	IEnumerator CrossFadeScript(CameraScript c, float duration, EasingType easingType, bool useTimeScale){
		
		fading = true;
		crossFadeScript = c;
		
		Timer timer = new Timer(duration,useTimeScale);
		
		// Each frame while the Timer holds, progress goes through the chosen easing; an unmatched
		// type keeps the raw progress.
		while(timer){
			
			float easedValue = timer.progress;
			
			switch(easingType){
				case EasingType.none:
					easedValue = timer.progress;
					break;
				case EasingType.easeIn:
					easedValue = EasingFunction.easeIn.Ease(timer.progress);
					break;
				case EasingType.easeOut:
					easedValue = EasingFunction.easeOut.Ease(timer.progress);
					break;
				case EasingType.easeInOut:
					easedValue = EasingFunction.easeInOut.Ease(timer.progress);
					break;
				case EasingType.easeInOutMild:
					easedValue = EasingFunction.easeInOutMild.Ease(timer.progress);
					break;
			}
			
			crossfadeFrac = easedValue;
			
			yield return null;
		}
		
		// Cleared first so ForceTo does not call StopMoving on c, which is about to become
		// current.
		crossFadeScript = null;
		
		ForceTo(c);
	}
	
	
	
	
	IEnumerator FadeLayer(float w, float duration, bool useTimeScale){
		fading = true;
		float from = weight;
		float to = w;
		
		Timer t = new Timer(duration,useTimeScale);
		
		while(t){
			weight = Mathf.Lerp(from,to,t.progress);
			yield return null;
		}
		
		weight = w;
		fading = false;
		// A layer faded out to zero also drops its script.
		if(weight == 0){
			ForceTo(null);
		}
	}
	
	public void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 fwd, ref Vector3 up, ref float fov){
		if(crossfadeFrac == 0){
			if(current){
				current.GetPositionAndLookVector(ref pos,ref fwd, ref up);
				current.GetFieldOfView(ref fov);
			}
		}
		else {
			
			Vector3 fromPos = pos;
			Vector3 fromFwd = fwd;
			Vector3 fromUp = up;
			
			float fromFOV = fov;
			
			if(current){
				current.GetPositionAndLookVector(ref pos,ref fwd,ref up);
				current.GetFieldOfView(ref fov);
			}
			
			if(crossFadeScript){
				crossFadeScript.GetPositionAndLookVector(ref fromPos,ref fromFwd,ref fromUp);
				crossFadeScript.GetFieldOfView(ref fromFOV);
			}
			
			// Moves from current toward crossFadeScript as crossfadeFrac rises, e.g. at 0.25 the
			// position is a quarter of the way; direction vectors use Slerp so they turn rather
			// than shrink.
			pos = Vector3.Lerp(pos,fromPos,crossfadeFrac);
			fwd = Vector3.Slerp(fwd,fromFwd,crossfadeFrac);
			up = Vector3.Slerp(up,fromUp,crossfadeFrac);
			fov = Mathf.Lerp(fov,fromFOV,crossfadeFrac);
		}
		
	}
	
}
