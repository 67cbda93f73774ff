/*
 * Base for camera controllers: subclasses fill in the position, look and up vectors and may change
 * the field of view. StartMoving and StopMoving forward to overridable hooks.
 */
using UnityEngine;

public abstract class CameraScript : MonoBehaviour
{
	public Transform trans
	{
		get { return transform; }
	}

	public abstract void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up);

	public virtual void GetFieldOfView(ref float fov)
	{
	}

	public void StartMoving()
	{
		OnStartMoving();
	}

	public void StopMoving()
	{
		OnStopMoving();
	}

	public virtual void OnStartMoving()
	{
	}

	public virtual void OnStopMoving()
	{
	}
}
