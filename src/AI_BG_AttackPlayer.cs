/// <summary>
/// Attack player - AI Behaviour group - Attack the player.
/// </summary>
public class AI_BG_AttackPlayer : AI_BehaviourGroup
{
	/// <summary>
	/// Adds no conditions to the base check.
	/// </summary>
	public override bool IsValid()
	{
		return base.IsValid();
	}
}
