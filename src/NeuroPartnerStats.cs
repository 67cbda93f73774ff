/*
 * Applies one neuro partner's attack, defence and special-move multipliers to three modifiers, and
 * records the partner type. Each modifier is reset before the new multiplier is set.
 */
using UnityEngine;
using static Missions;

/// <summary>
/// --- Facade for group of stat modifiers used for Neuro Partners.
/// </summary>
public class NeuropartnerStats : MonoBehaviour
{
	public NeuropartnerAttackModifier attackModifier;
	public NeuropartnerDamageModifier damageModifier;
	public SpecialMoveManager specialMoveManager;

	public PartnerType partnerType { get; private set; }

	public void SetStats(float attackMultiplier, float defenceMultiplier, float specialMoveMultiplier, PartnerType partnerType)
	{
		attackModifier.ResetMultiplier();
		damageModifier.ResetMultiplier();
		specialMoveManager.ResetMultiplier();

		attackModifier.SetMultiplier(attackMultiplier);
		// Defence is inverted into a damage multiplier, so a defence of 2 halves the damage taken.
		damageModifier.SetMultiplier(1f / defenceMultiplier);
		specialMoveManager.SetMultiplier(specialMoveMultiplier);

		this.partnerType = partnerType;
	}
}
