/*
 * Each frame turns this object's forward toward the main camera's forward, optionally kept level.
 */
using UnityEngine;

public class RotateTowardsCamera : MonoBehaviour {
	
	public float slerpSpeed = 3.0f;
	public bool flattenY = true;

	private Transform trans;
	
	protected void Awake () {
		trans = transform;
	}
	
	protected void Update () {
		// Step is slerpSpeed times frame time, e.g. 3 at 60 fps moves 5%.
		Vector3 newFwd = Vector3.Slerp(trans.forward, Camera.main.transform.forward, slerpSpeed * Time.deltaTime);

		if(flattenY) newFwd.y = 0;

		trans.forward = newFwd;
	}

}
