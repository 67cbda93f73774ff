/*
 * Base of a brain behaviour: AI_Brain runs Behave each frame while it is chosen, and calls
 * SetActive when it picks or drops it.
 */
using UnityEngine;

public abstract class AI_Behaviour : MonoBehaviour
{
	Transform _trans;

	protected Transform trans
	{
		get { return _trans ?? (_trans = transform); }
	}

	public bool isActive { get; private set; }

	public abstract bool IsValid();

	public virtual void Behave()
	{
	}

	protected virtual void OnActivate()
	{
	}

	protected virtual void OnDeactivate()
	{
	}

	internal void SetActive(bool active)
	{
		isActive = active;
		if (active)
			OnActivate();
		else
			OnDeactivate();
	}
}
