using UnityEngine;

/// <summary>
/// Combat input. Stores data about inputs received.
/// </summary>
public class CombatInput : BaseInput {
	public void SetAttackType(AttackType attackInput) {
		attackType = attackInput;
	}
	
	/// <summary>
	/// Gets the attack type that went in.
	/// </summary>
	/// <value>The type of the attack input.</value>
	public AttackType attackType {
		get; private set;
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="CombatInput"/> has attack input.
	/// </summary>
	/// <value><c>true</c> if has attack input; otherwise, <c>false</c>.</value>
	public bool hasAttackInput {
		get {
			return attackType != AttackType.NONE;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance is blocking.
	/// </summary>
	/// <value><c>true</c> if this instance is blocking; otherwise, <c>false</c>.</value>
	public bool block {
		// Block only counts while an attack on this entity is incoming.
		get {
			// do nothing when there's no attack incoming
			return blockInput && enemyAwareness.attackIncoming;
		}
	}
	
	/// <summary>
	/// Gets or sets a value indicating if block was requested.
	/// </summary>
	/// <value><c>true</c> if block input; otherwise, <c>false</c>.</value>
	protected bool blockInput {
		get; private set;
	}
	
	private int sidestepInput { get; set; }
	
	/// <summary>
	/// Get the sidestep value, which is between -1 and 1.
	/// </summary>
	/// <value>The sidestep.</value>
	public int sidestep {
		get {
			// do nothing when there are no enemies
			return enemyAwareness.enemiesInRange ? sidestepInput : 0;
		}
	}
	
	/// <summary>
	///  Used by the input to set a new value for the block.
	/// </summary>
	/// <param name='block'>
	/// Should I block?
	/// </param>
	public void SetBlock(bool block) {
		blockInput = block;
	}
	
	/// <summary>
	/// Sets the sidestep value.
	/// </summary>
	/// <param name="sidestep">Side step.</param>
	public void SetSidestep(int sidestep) {
		sidestepInput = sidestep;
	}
	
	/// <summary>
	/// The entity
	/// </summary>
	public Entity entity;
	
	/// <summary>
	/// Must be assigned; block and sidestep read it without a null check.
	/// </summary>
	public EnemyAwarenessInput enemyAwareness;
}
