/*
 * Each press of the key alternately requests the HUD's Off mode and releases that request, keyed
 * on this component.
 */
using UnityEngine;

public class ToggleOnKey : MonoBehaviour 
{
	public KeyCode key = KeyCode.Alpha0;
	public GameHUDAlphaManager hudAlphaManager;

	private bool requestingHide;

	void Update()
	{
		if (Input.GetKeyDown(key))
		{
			if (requestingHide)
			{
				hudAlphaManager.ReleaseMode(this);
				requestingHide = false;
			}
			else
			{
				hudAlphaManager.RequestMode(this, HudAlphaManager.Mode.Off);
				requestingHide = true;
			}
		}
	}
}
