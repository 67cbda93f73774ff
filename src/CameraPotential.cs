using UnityEngine;

// Grid of push vectors over the XZ plane, corner at this transform, point (x, z) at potentials[z * width + x].
public class CameraPotential : MonoBehaviour
{
	public int width;
	public int height;
	public float cellSize = 1f;
	public Vector3[] potentials = new Vector3[0];

	public Vector3 BilinearSample(Vector3 position)
	{
		Vector3 p = (position - transform.position) / cellSize;
		if (potentials.Length < width * height || p.x < 0f || p.z < 0f || p.x > width - 1 || p.z > height - 1)
			return Vector3.zero;
		int x = (int)p.x, z = (int)p.z;
		int x1 = Mathf.Min(x + 1, width - 1), z1 = Mathf.Min(z + 1, height - 1);
		float fx = p.x - x, fz = p.z - z;
		Vector3 near = Vector3.Lerp(potentials[z * width + x], potentials[z * width + x1], fx);
		Vector3 far = Vector3.Lerp(potentials[z1 * width + x], potentials[z1 * width + x1], fx);
		return Vector3.Lerp(near, far, fz);
	}
}
