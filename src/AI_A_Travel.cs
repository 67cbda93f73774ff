/*
 * Declares an empty abstract MonoBehaviour base type with no members of its own.
 */
using UnityEngine;

public abstract class AI_A_Travel : MonoBehaviour {
	
}
