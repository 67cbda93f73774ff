/*
 * Keeps the player's enabled special moves sorted by slot, recharges them each frame, and runs at
 * most one at a time. ActivateMove checks readiness, then DoActivateMove picks targets, empties
 * every move's charge, raises start and end events and waits for the move's coroutine. Any
 * registered disabler halts recharging and bonus charge and empties all moves. The moves are
 * gathered again whenever the player enters a scene or the weapon setup changes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Missions;

public class SpecialMoveManager : MonoBehaviour, INeurostat
{
	public TargetInput targetting;
	public A_Movement movementAction;

	private SpecialMove[] moves = new SpecialMove[0];

	public EventInfo<SpecialMove> onMoveActivated = new EventInfo<SpecialMove>();
	public EventInfo<SpecialMove> onMoveEnded = new EventInfo<SpecialMove>();

	private List<MonoBehaviour> disablers = new List<MonoBehaviour>();
	private float chargeMultiplier = 1f;

	public bool moveActive
	{
		get;
		private set;
	}

	public SpecialMove currentMove
	{
		get;
		private set;
	}

	public IEnumerable<SpecialMove> specialMoves
	{
		get { return moves; }
	}

	/// <summary>
	/// A caller is listed once however often it asks; recharge resumes only after every listed
	/// caller has called RequestEnable.
	/// </summary>
	public void RequestDisable(MonoBehaviour caller)
	{
		if (!disablers.Contains(caller))
		{
			disablers.Add(caller);
		}

		InstantDepleteAll();
	}

	public void RequestEnable(MonoBehaviour caller)
	{
		disablers.Remove(caller);
	}

	public bool canRecharge
	{
		get { return disablers.Count == 0; }
	}

	public void SetMultiplier(float multiplier)
	{
		chargeMultiplier = multiplier;
	}

	public void ResetMultiplier()
	{
		chargeMultiplier = 1;
	}

	private void OnEnable()
	{
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
		GameEvents.onWeaponSetupChanged.Subscribe(OnWeaponSetupChanged);
	}

	private void OnDisable()
	{
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
		GameEvents.onWeaponSetupChanged.Unsubscribe(OnWeaponSetupChanged);
	}

	private void OnWeaponSetupChanged(RobotHandle handle)
	{
		GetMoves();
	}

	private void OnPlayerEnteredScene(RobotHandle roboHandle, BundleLoader.BundleHandle bunHandle)
	{
		GetMoves();
	}

	private void GetMoves()
	{
		LivingEntity player = Hierarchy.GetComponentInParents<LivingEntity>(transform);
		// Only enabled moves under the player are kept. Array.Sort is not stable, so moves sharing
		// a slotNumber have no fixed order.
		moves = player.transform.GetComponentsInChildren<SpecialMove>();

		List<SpecialMove> specials = new List<SpecialMove>();
		foreach (SpecialMove special in moves)
		{
			if (special.enabled)
			{
				specials.Add(special);
			}
		}
		moves = specials.ToArray();

		System.Array.Sort(moves, MoveSorter);
	}

	private static int MoveSorter(SpecialMove a, SpecialMove b)
	{
		return a.slotNumber.CompareTo(b.slotNumber);
	}

	/// <summary>
	/// index is a position in the sorted array, not a slotNumber: with slots 1 and 3, index 1
	/// selects slot 3. Calls made while a move runs are ignored.
	/// </summary>
	public void ActivateMove(int index)
	{
		if (moveActive)
		{
			return;
		}

		SpecialMove move = GetMove(index);

		if (move == null)
		{
			return;
		}

		if (CanActivateMove(move))
		{
			StartCoroutine(DoActivateMove(move));
		}
		else
		{
			GameEvents.onPlayerSpecialMoveRejected.Invoke(move);
		}
	}

	private IEnumerator DoActivateMove(SpecialMove move)
	{
		moveActive = true;
		currentMove = move;

		IEnumerable<Entity> targets = targetting.GetEntities(move.range, move.maxDotAngle);

		GameEvents.onPlayerSpecialMoveStarted.Invoke(move);

		// Every move, not only the one used, restarts from empty charge.
		foreach (SpecialMove special in moves)
		{
			special.ResetCooldown();
		}

		onMoveActivated.Invoke(move);

		yield return move.Activate(targets);

		onMoveEnded.Invoke(move);

		currentMove = null;
		moveActive = false;
	}

	public SpecialMove GetMove(int index)
	{
		if (index < 0 || index >= moves.Length)
		{
			return null;
		}

		return moves[index];
	}

	public bool CanActivateMove(SpecialMove move)
	{
		return move.cooldown <= 0;
	}

	/// <summary>
	/// Forwards evt as a message to the running move; with no move running it does nothing.
	/// </summary>
	private void SpecialMove(string evt)
	{
		if (currentMove != null)
		{
			currentMove.SendMessage(evt);
		}
	}

	public void AddBonusCharge()
	{
		if (!canRecharge)
		{
			return;
		}

		foreach (SpecialMove move in moves)
		{
			move.AddBonusCharge(chargeMultiplier);
		}
	}

	public void InstantRechargeAll()
	{
		foreach (SpecialMove move in moves)
		{
			move.InstantRecharge();
		}
	}

	public void InstantDepleteAll()
	{
		foreach (SpecialMove move in moves)
		{
			move.ResetCooldown();
		}
	}

	private void Update()
	{
		if (moves == null)
		{
			return;
		}

		// Nothing recharges while a move runs, and movement that may block also pauses recharging.
		if (moveActive)
		{
			return;
		}

		if (canRecharge && !movementAction.potentiallyBlocking)
		{
			foreach (SpecialMove move in moves)
			{
				move.Recharge(chargeMultiplier);
			}
		}
	}
}
