/*
 * Holds a reference to an AI_Brain for other components to reach.
 */
using UnityEngine;

public class BrainLocation : MonoBehaviour
{
	public AI_Brain brain;
}
