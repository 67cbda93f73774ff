/*
 * A camera script that travels along a spline over the shot duration. Starting movement launches a
 * coroutine that turns timer progress into an eased 0–1 value. GetPositionAndLookVector samples
 * the curve at that value whenever it is asked. The script stays disabled until level
 * initialization reports ready.
 */
using UnityEngine;
using System.Collections;

public class CameraFollowSpline : TargetedCameraScript
{
	public CurveObject curve;
	
	private float time = 0.0f;
	public EasingType easingType = EasingType.easeInOut;

	private IEnumerator Start()
	{
		enabled = false;
		yield return LevelInitialization.WaitUntilReady();
		enabled = true;
	}
	
	public override void OnStartMoving()
	{
		base.OnStartMoving();
		StartCoroutine("FollowSpline");
	}
	
	public override void OnStopMoving()
	{
		base.OnStopMoving();
		StopCoroutine("FollowSpline");
	}
	
	private IEnumerator FollowSpline()
	{
		time = 0.0f;
		var timer = new Timer(duration);
		while (timer)
		{
			var ease = timer.progress;
			switch (easingType)
			{
			case EasingType.none: ease = timer.progress; break;
			case EasingType.easeIn: ease = EasingFunction.easeIn.Ease(timer.progress); break;
			case EasingType.easeOut: ease = EasingFunction.easeOut.Ease(timer.progress); break;
			case EasingType.easeInOut: ease = EasingFunction.easeInOut.Ease(timer.progress); break;
			case EasingType.easeInOutMild: ease = EasingFunction.easeInOutMild.Ease(timer.progress); break;
			}
			time = ease;
			yield return null;
		}
		// Pins the fraction to the end of the curve once the timer expires, since the last eased
		// value may fall short of 1.
		time = 1.0f;
	}

	public override void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up)
	{
		// Position and direction both come from the same reparameterized t. The up vector is left
		// as the caller passed it.
		var t = curve.curve.Reparameterize(time, 100);
		pos = curve.curve.Evaluate(t);
		forward = curve.curve.Derivative(t);
		forward = Math.FlattenY(forward);
	}
}
