/*
 * Spins its object about its own Y axis at Y_Rot degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float Y_Rot;

	void Update()
	{
		transform.Rotate(0f, Y_Rot * Time.deltaTime, 0f);
	}
}
