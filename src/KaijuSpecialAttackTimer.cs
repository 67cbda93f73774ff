using UnityEngine;

/// <summary>
/// Has no members; it does nothing beyond being attachable as a component.
/// </summary>
public class KaijuSpecialAttackTimer : MonoBehaviour
{
}
