/*
 * Holds one weapon slot value in a public field.
 */
using UnityEngine;

public class SlotNumber : MonoBehaviour
{
	public WeaponManager.WeaponSlot slot;
}
