/*
 * Level phase that turns off the player's special moves while it runs: the player's
 * SpecialMoveManager is cached on positioning, disabled on activation, and re-enabled and fully
 * recharged on completion.
 */
using UnityEngine;

public class DisableSpecialMovesUntilCompleted : LevelPhase 
{
	SpecialMoveManager moveManager;

	void OnEnable()
	{
		GameEvents.onPlayerPositioned.Subscribe(OnPlayerPositioned);
	}
	void OnDisable()
	{
		GameEvents.onPlayerPositioned.Unsubscribe(OnPlayerPositioned);
	}

	void OnPlayerPositioned(GameObject playerObject)
	{
		moveManager = playerObject.GetComponentInChildren<SpecialMoveManager>();

		// Only the first positioning is kept; later positioning events no longer reach this
		// handler.
		GameEvents.onPlayerPositioned.Unsubscribe(OnPlayerPositioned);
	}

	public override void OnActivate ()
	{
		base.OnActivate ();

		moveManager.RequestDisable(this);
	}

	public override void OnCompleted ()
	{
		base.OnCompleted ();

		moveManager.RequestEnable(this);
		moveManager.InstantRechargeAll();
	}
}
