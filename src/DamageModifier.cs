using UnityEngine;

/// <summary>
/// Abstract, so only concrete subclasses can be attached as components.
/// </summary>
public abstract class DamageModifier : MonoBehaviour, IModifier<DamageInfo>
{
    /// <summary>
    /// Modifies an HP damage value.
    /// </summary>
    /// <param name="src">The original HP damage.</param>
    /// <returns>The modified HP damage value.</returns>
    public abstract DamageInfo Modify(DamageInfo src);
}
