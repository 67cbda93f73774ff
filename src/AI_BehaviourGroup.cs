using UnityEngine;

// Its behaviours are the AI_Behaviour components on its own object, in priority order.
public class AI_BehaviourGroup : MonoBehaviour
{
	AI_Behaviour[] behaviours;

	public virtual bool IsValid()
	{
		return enabled;
	}

	internal AI_Behaviour FirstValid()
	{
		foreach (AI_Behaviour b in behaviours ?? (behaviours = GetComponents<AI_Behaviour>()))
			if (b.IsValid())
				return b;
		return null;
	}
}
