using UnityEngine;

public class FaceCamera : MonoBehaviour
{
	Transform trans;
	Transform cam;

	static Quaternion rotation;
	static bool hasCameraUpdateRoutine = false;
	bool ownsCameraUpdate;

	void Start ()
	{
		trans = transform;
		cam = Camera.main.transform;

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
			// The static flag lets only one instance at a time run the shared camera update; every
			// instance copies the static rotation.
			if(!hasCameraUpdateRoutine)
			{
				hasCameraUpdateRoutine = true;
				ownsCameraUpdate = true;
				StartCoroutine("UpdateCamera");
			}
			trans.rotation = rotation;
			yield return null;
		}
	}

	void OnDisable()
	{
		if(ownsCameraUpdate)
		{
			ownsCameraUpdate = false;
			hasCameraUpdateRoutine = false;
			StopCoroutine("UpdateCamera");
		}
	}

}
