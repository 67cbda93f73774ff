/*
 * Resets the pelvis position on rmc after each frame's updates.
 */
using UnityEngine;

public class ClearRootMotion : MonoBehaviour
{
	public RMCComputer rmc;

	private void LateUpdate()
	{
		this.rmc.ResetPelvisPosition();
	}
}
