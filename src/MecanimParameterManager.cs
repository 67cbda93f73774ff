/*
 * Base for Animator wrappers; available is true once an Animator is assigned.
 */
using UnityEngine;

public abstract class MecanimParameterManager : MonoBehaviour 
{
	public Animator animator;

	public bool available 
	{
		get
		{
			return animator != null;
		}
	}
};
