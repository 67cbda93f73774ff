/*
 * Lets a collider stand in for its parentSwitch when MouseSelect raycasts.
 */
using UnityEngine;

public class MouseSelectable : MonoBehaviour 
{
	public SwitchDecal parentSwitch;
}
