/*
 * An additive camera script that bobs the camera along its up vector with a decaying square-wave
 * shake started by Shake.
 */
using UnityEngine;
using System.Collections;

public class CameraShaker : AdditiveCameraScript {

	public const float shakeAmplitude = 0.7f;
	public const float shakeDuration = 0.4f;
	
	public int shocks = 5;
	
	float shakeMagnitude;
	
	
	
	public void Shake(float power){
		Shake(power,shocks,shakeDuration);
	}
	
	public void Shake(float power, int shocks){
		Shake(power,shocks,shakeDuration);
	}
	
	public void Shake(float power, int shocks, float shakeDuration){
		StartCoroutine(ShakeIt(power,shocks,shakeDuration));
	}
	
	IEnumerator ShakeIt(float power, int shocks, float shakeDuration){
		Timer timer = new Timer(shakeDuration, true);
		while(timer){
			// Scaled by 0.7 times power and fading linearly as progress rises, e.g. power 2 at
			// progress 0.5 gives 0.7 times the square-wave value. Overlapping shakes all write
			// this one field, and each zeroes it when its own timer ends.
			shakeMagnitude = shakeAmplitude * power * Math.SquareWave(timer.progress*shocks) * (1-timer.progress);
			yield return null;
		}
		shakeMagnitude = 0;
	}
	
	public override void GetPositionOffset(ref Vector3 offset, Vector3 fwd, Vector3 upVector, ref float roll){
		roll = roll;
		// Adds to the offset that CameraControl sums across additive scripts; roll is passed
		// through unchanged.
		offset = offset + upVector*shakeMagnitude;
		
		Vector3 shakeVector = upVector*shakeMagnitude;
		
		Vector3 cp = Camera.main.transform.position;
		
		Debug.DrawLine(cp,cp+shakeVector,Color.white);
		
	}
}
