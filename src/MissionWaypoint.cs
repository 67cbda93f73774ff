/*
 * Waypoint whose child renderers start hidden, are shown by Activate, and are hidden again when a
 * collider first enters its trigger, which sets triggered for good.
 */
using UnityEngine;

public class MissionWaypoint : MonoBehaviour 
{
	public bool triggered
	{
		get;
		private set;
	}

	Renderer[] rennies;

	void Awake()
	{
		Debug.Log ("HIDE!!!");
		rennies = GetComponentsInChildren<Renderer>();

		foreach( Renderer renny in rennies )
		{
			renny.enabled = false;
		}
	}

	public void Activate()
	{
		foreach( Renderer renny in rennies )
		{
			renny.enabled = true;
		}
	}

	void OnTriggerEnter( Collider other )
	{
		if (triggered)
						return;

		Deactivate ();
	}

	void Deactivate()
	{
		triggered = true;
		foreach( Renderer renny in rennies )
		{
			renny.enabled = false;
		}
	}
}
