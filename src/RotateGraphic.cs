/*
 * Spins graphic about its local Y axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class RotateGraphic : MonoBehaviour {
	public Transform graphic;
	
	public float rotateSpeed = 10;
	
	void Update () {
		graphic.Rotate(0, rotateSpeed * Time.deltaTime, 0);
	}
}
