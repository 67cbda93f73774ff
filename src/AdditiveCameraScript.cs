/*
 * Base for camera add-ons that adjust the given offset and roll in place.
 */
using UnityEngine;

public abstract class AdditiveCameraScript : MonoBehaviour
{
	public abstract void GetPositionOffset(ref Vector3 offset, Vector3 fwd, Vector3 upVector, ref float roll);
}
