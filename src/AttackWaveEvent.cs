using UnityEngine;

// Base of events that an attack phase arms; subclasses act only once activated.
public class AttackWaveEvent : MonoBehaviour
{
	protected bool activated;

	public void Activate()
	{
		activated = true;
	}

	public virtual void OnReset()
	{
	}
}
