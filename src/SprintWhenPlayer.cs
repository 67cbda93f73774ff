using UnityEngine;

/// <summary>
/// Makes the attached AI sprint whenever he's playing against the player entity.
/// </summary>
public class SprintWhenPlayer : MonoBehaviour {
	/// <summary>
	/// The navigation entity that goes by current target.
	/// </summary>
	public NavigationEntity navigationEntity;
	
	/// <summary>
	/// The combat targeting behaviour that has a ref to the target entity.
	/// </summary>
	public CombatTargeting combatTargeting;
	
	/// <summary>
	/// The movement input to attach the sprint to.
	/// </summary>
	public MovementInput movementInput;
	
	/// <summary>
	/// The maximum range for sprint.
	/// </summary>
	public float maxRangeForSprint = 100f;
}
