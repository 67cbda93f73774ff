/*
 * Marks an object with a free-form type string set per instance.
 */
using UnityEngine;


public class BogusObject : MonoBehaviour {
	public string objectType;
}
