/*
 * Plays the death cutscene on the first mission failure; the triggered flag and the unsubscribe
 * keep later failures from replaying it.
 */
using UnityEngine;

public class StartDeathCamOnDeath : MonoBehaviour
{

	public Cutscene deathScene;
	public HealthStatus healthStatus;
	public CameraPanToTarget capatota;

	private bool triggered;

	private void OnEnable()
	{
		GameEvents.onMissionFailed.Subscribe(OnMissionFailed);
	}

	private void OnDisable()
	{
		GameEvents.onMissionFailed.Unsubscribe(OnMissionFailed);
	}

	private void OnMissionFailed()
	{
		if (triggered)
		{
			return;
		}

		triggered = true;

		GameEvents.onMissionFailed.Unsubscribe(OnMissionFailed);

		deathScene.Play();
	}
}
