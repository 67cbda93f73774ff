// Stand-in for the outside ocean component: fields only, no rendering.
using UnityEngine;

public class Ocean : MonoBehaviour
{
	public Camera mycam;
	public float waterHeight;

	public float GetWaterHeightAtLocation(float x, float y)
	{
		return waterHeight;
	}
}
