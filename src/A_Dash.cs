/*
 * Sets a dash direction parameter every frame for dashAnimationDuration seconds, then resets it to
 * 0; Dash is ignored until the previous dash timer has expired.
 */
using UnityEngine;
using System.Collections;

public class A_Dash : MonoBehaviour
{
	public CharacterMecanimParameterManager parameterManager;
	public float dashAnimationDuration = 1f;
	
	public Timer DashTimer { get; private set; }
	
	public void Dash(int direction)
	{
		if (!DashTimer.expired)
			return;
		
		StartCoroutine(StartDash(direction));
	}
	
	private IEnumerator StartDash(int direction)
	{
		DashTimer = new Timer(dashAnimationDuration);
		while (DashTimer)
		{
			parameterManager.SetDashDirection(direction);
			yield return null;
		}
		
		parameterManager.SetDashDirection(0);
	}
}
