/*
 * Empty abstract MonoBehaviour base that the input components derive from.
 */
using UnityEngine;

public abstract class BaseInput : MonoBehaviour {
	
}
