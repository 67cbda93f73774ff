/*
 * Produces a camera shake as an additive offset. A request copies ShakeSettings into private
 * per-axis copies, Reset stops earlier coroutines, and new coroutines then animate each copy's
 * magnitude with fades and its outputvalue with sine waves. GetPositionOffset reads the current
 * outputs whenever the camera control queries it, adding x and y to the offset and the angle to
 * roll. Start waits for an object tagged CameraControl and registers this component with it, and
 * RemoveCam unregisters it. Pulse shakes end after phases * phaseDuration seconds; continuous
 * shakes run until the next Reset.
 */
using System.Collections;
using UnityEngine;


[System.Serializable]
public class ShakeSettings
{
	public ShakeAxisSettings xAxisSettings;
	public ShakeAxisSettings yAxisSettings;
	public ShakeAngleSettings angleSettings;
}


/// <summary>
/// Time is counted in phases of phaseDuration seconds each, so a wave lasts phases * phaseDuration
/// seconds and the fades last fadeInPhases or fadeOutPhases of them; outputvalue is written by the
/// shake coroutines.
/// </summary>
[System.Serializable]
public class ShakeAxisSettings
{
	public float magnitude;
    public float phaseDuration;
    public float phases;
    public float phaseOffset;
    public float fadeInPhases;
    public float fadeOutPhases;
	public float outputvalue;
}


/// <summary>
/// Mathf.Lerp clamps outputvalue to 0..1 and uses it to pick outputAngle between minAngle and
/// maxAngle.
/// </summary>
[System.Serializable]
public class ShakeAngleSettings : ShakeAxisSettings
{
	public float minAngle;
	public float maxAngle;
	public float outputAngle;
}


public class AdditiveShakeCam : AdditiveCameraScript
{
	/// <summary>
	/// Found by tag on first use; Start and RemoveCam check that the tagged object exists before
	/// reading this.
	/// </summary>
	private CameraControl _ctrl;
	private CameraControl ctrl
	{
		get
		{
			if (_ctrl == null)
			{
				_ctrl = GameObject.FindGameObjectWithTag("CameraControl").GetComponent<CameraControl>();
			}
			return _ctrl;
		}
	}
    
    private Transform _trans;
    private Transform trans
    {
        get
        {
            if (_trans == null)
            {
                _trans = transform;
            }
            return _trans;
        }
    }
	
	/// <summary>
	/// Private copies that the coroutines change, so the caller's ShakeSettings is only read.
	/// </summary>
	private ShakeAxisSettings xSettings = new ShakeAxisSettings();
	private ShakeAxisSettings ySettings = new ShakeAxisSettings();
	private ShakeAngleSettings shakeAngleSettings = new ShakeAngleSettings();
	
	/// <summary>
	/// Runs as a coroutine, polling each frame until the camera control exists, then registering
	/// once.
	/// </summary>
	public IEnumerator Start()
	{
		while (GameObject.FindGameObjectWithTag("CameraControl") == null)
		{
			yield return null;
		}
		
		ctrl.AddAdditiveCamera(this);
	}
	
	public void RemoveCam()
	{
		if (GameObject.FindGameObjectWithTag("CameraControl") != null)
		{
			ctrl.RemoveAdditiveCamera(this);
		}
	}
    
    /// <summary>
    /// Starts three coroutines per axis that run together: a fade-in of magnitude, a one-shot wave,
    /// and a fade-out delayed to phases - fadeOutPhases so that it ends with the wave. Example:
    /// phases 4, fadeOutPhases 1 and phaseDuration 0.25 give a 1 s wave that fades out from 0.75 s
    /// to 1 s.
    /// </summary>
    public void DoPulseShake(ShakeSettings shakeSets)
	{
		SetSettings(shakeSets);
		Reset();
		StartCoroutine(Fade(0.0f, xSettings.magnitude, 0.0f, xSettings.fadeInPhases, xSettings));
		StartCoroutine(Fade(0.0f, ySettings.magnitude, 0.0f, ySettings.fadeInPhases, ySettings));
		StartCoroutine(Fade(0.0f, shakeAngleSettings.magnitude, 0.0f, shakeAngleSettings.fadeInPhases, shakeAngleSettings));
        StartCoroutine(Wave(xSettings));
		StartCoroutine(Wave(ySettings));
		StartCoroutine(WaveAngle(shakeAngleSettings));
		// The fade-ins above may already have lowered xSettings.magnitude before their first
		// yield, so the fade-out's start value comes from the caller's settings.
		StartCoroutine(Fade(shakeSets.xAxisSettings.magnitude, 0.0f, xSettings.phases - xSettings.fadeOutPhases, xSettings.fadeOutPhases, xSettings));
		StartCoroutine(Fade(shakeSets.yAxisSettings.magnitude, 0.0f, ySettings.phases - ySettings.fadeOutPhases, ySettings.fadeOutPhases, ySettings));
		StartCoroutine(Fade(shakeSets.angleSettings.magnitude, 0.0f, shakeAngleSettings.phases - shakeAngleSettings.fadeOutPhases, shakeAngleSettings.fadeOutPhases, shakeAngleSettings));
	}
	
	public void DoContinuousShake(ShakeSettings shakeSets)
	{
		SetSettings(shakeSets);
		// Stops every running coroutine first, so leftover fades or loops never affect this shake.
		Reset();
		StartCoroutine(Fade(0.0f, xSettings.magnitude, 0.0f, xSettings.fadeInPhases, xSettings));
		StartCoroutine(Fade(0.0f, ySettings.magnitude, 0.0f, ySettings.fadeInPhases, ySettings));
		StartCoroutine(Fade(0.0f, shakeAngleSettings.magnitude, 0.0f, shakeAngleSettings.fadeInPhases, shakeAngleSettings));
		// Each loop restarts its timer every cycle and reads magnitude every frame, so the fade-in
		// still scales it; the loops end only when Reset stops all coroutines.
		StartCoroutine(LoopingWave(xSettings));
		StartCoroutine(LoopingWave(ySettings));
		StartCoroutine(LoopingWaveAngle(shakeAngleSettings));
	}
	
	/// <summary>
	/// Waits delayPhases phases, then interpolates sets.magnitude linearly over fadePhases phases
	/// and sets targetVal at the end; because the waves read magnitude every frame, this scales
	/// them while they run.
	/// </summary>
	private IEnumerator Fade(float startVal, float targetVal, float delayPhases, float fadePhases, ShakeAxisSettings sets)
	{	
		if (delayPhases > 0.0f)
   		{
       		yield return new WaitForSeconds(delayPhases * sets.phaseDuration);
		}
		
		Timer t = new Timer(fadePhases * sets.phaseDuration);
		while (t)
		{
			sets.magnitude = Mathf.Lerp(startVal, targetVal, t.progress);
			yield return null;
		}
		sets.magnitude = targetVal;

	}
    
    /// <summary>
    /// Zeroing the outputs keeps the last frame's offset and roll from staying applied once the
    /// waves are stopped.
    /// </summary>
    public void Reset()
	{
		StopAllCoroutines();
		xSettings.outputvalue = 0.0f;
		ySettings.outputvalue = 0.0f;
		shakeAngleSettings.outputvalue = 0.0f;
		shakeAngleSettings.outputAngle = 0.0f;
	}
	
	private IEnumerator Wave(ShakeAxisSettings sets)
    {
        Timer t = new Timer(sets.phaseDuration * sets.phases);
        while (t)
        {
            // As progress goes from 0 to 1, the wave covers phases full sine cycles, and
            // phaseOffset shifts it by that fraction of a cycle. Example: phases 2 and phaseOffset
            // 0.25 start at sin(π/2), the peak, and run two cycles.
            sets.outputvalue = Mathf.Sin((t.progress * 2 * sets.phases + sets.phaseOffset * 2) * Mathf.PI) * sets.magnitude;
            yield return null;
        }
        sets.outputvalue = 0.0f;
    }
	
	private IEnumerator WaveAngle(ShakeAngleSettings sets)
	{
		Timer t = new Timer(sets.phaseDuration * sets.phases);
		while (t)
		{
			// With no factor 2 and with Abs, each phase is half a sine folded positive: one hump
			// from 0 to magnitude. Example: phases 3 gives three humps. A magnitude above 1 holds
			// the angle at maxAngle near each peak.
			sets.outputvalue = Mathf.Abs(Mathf.Sin((t.progress * sets.phases + sets.phaseOffset * 2) * Mathf.PI)) * sets.magnitude;
			sets.outputAngle = Mathf.Lerp(sets.minAngle, sets.maxAngle, sets.outputvalue);
			yield return null;
		}
		sets.outputvalue = 0.0f;
	}
	
	private IEnumerator LoopingWave(ShakeAxisSettings sets)
    {
		Timer t;
		while (true)
		{
			t = new Timer(sets.phaseDuration * sets.phases);
	        while (t)
	        {
	            sets.outputvalue = Mathf.Sin((t.progress * 2 * sets.phases + sets.phaseOffset * 2) * Mathf.PI) * sets.magnitude;
	            yield return null;
	        }
			// Makes every outer pass yield at least once, so a cycle whose timer is already over
			// cannot spin without returning control to Unity.
			yield return null;
		}
    }
	
	private IEnumerator LoopingWaveAngle(ShakeAngleSettings sets)
	{
		Timer t;
		while (true)
		{
			t = new Timer(sets.phaseDuration * sets.phases);
			while (t)
			{
				sets.outputvalue = Mathf.Abs(Mathf.Sin((t.progress * sets.phases + sets.phaseOffset * 2) * Mathf.PI)) * sets.magnitude;
				sets.outputAngle = Mathf.Lerp(sets.minAngle, sets.maxAngle, sets.outputvalue);
				yield return null;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Adds rather than sets, combining with what other additive cameras contribute; fwd and
	/// upVector are not used.
	/// </summary>
	public override void GetPositionOffset (ref Vector3 offset, Vector3 fwd, Vector3 upVector, ref float roll)
	{
		roll += shakeAngleSettings.outputAngle;
		offset.x += xSettings.outputvalue;
		offset.y += ySettings.outputvalue;
	}
	
	/// <summary>
	/// Copies every field except outputvalue and outputAngle, which only the coroutines and Reset
	/// write.
	/// </summary>
	private void SetSettings(ShakeSettings shakeSets)
	{
		xSettings.magnitude = shakeSets.xAxisSettings.magnitude;
		xSettings.phaseDuration = shakeSets.xAxisSettings.phaseDuration;
		xSettings.phases = shakeSets.xAxisSettings.phases;
		xSettings.phaseOffset = shakeSets.xAxisSettings.phaseOffset;
		xSettings.fadeInPhases = shakeSets.xAxisSettings.fadeInPhases;
		xSettings.fadeOutPhases = shakeSets.xAxisSettings.fadeOutPhases;
		
		ySettings.magnitude = shakeSets.yAxisSettings.magnitude;
		ySettings.phaseDuration = shakeSets.yAxisSettings.phaseDuration;
		ySettings.phases = shakeSets.yAxisSettings.phases;
		ySettings.phaseOffset = shakeSets.yAxisSettings.phaseOffset;
		ySettings.fadeInPhases = shakeSets.yAxisSettings.fadeInPhases;
		ySettings.fadeOutPhases = shakeSets.yAxisSettings.fadeOutPhases;
		
		shakeAngleSettings.magnitude = shakeSets.angleSettings.magnitude;
		shakeAngleSettings.phaseDuration = shakeSets.angleSettings.phaseDuration;
		shakeAngleSettings.phases = shakeSets.angleSettings.phases;
		shakeAngleSettings.phaseOffset = shakeSets.angleSettings.phaseOffset;
		shakeAngleSettings.fadeInPhases = shakeSets.angleSettings.fadeInPhases;
		shakeAngleSettings.fadeOutPhases = shakeSets.angleSettings.fadeOutPhases;
		shakeAngleSettings.minAngle = shakeSets.angleSettings.minAngle;
		shakeAngleSettings.maxAngle = shakeSets.angleSettings.maxAngle;
	}
}
