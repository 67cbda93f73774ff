using UnityEngine;

public class FaceCamera : MonoBehaviour
{
	Transform trans;
	Transform cam;

	static Quaternion rotation;
	static bool hasCameraUpdateRoutine = false;

	void Start ()
	{
		trans = transform;
		cam = Camera.main.transform;

		// The static flag lets only the first instance run the shared camera update; every
		// instance copies the static rotation.
		if(!hasCameraUpdateRoutine)
		{
			hasCameraUpdateRoutine = true;
			StartCoroutine("UpdateCamera");
		}

		StartCoroutine("RotateToCamera");
	}	
	
	System.Collections.IEnumerator UpdateCamera()
	{
		while(true)
		{
			rotation = Quaternion.LookRotation(-Math.FlattenY(cam.forward));
			yield return null;
		}
	}

	System.Collections.IEnumerator RotateToCamera()
	{
		while(true)
		{
			trans.rotation = rotation;
			yield return null;
		}
	}

}
