using UnityEngine;

// Each frame runs the first valid behaviour of the first valid group (the AI_BehaviourGroup components on this
// object and its children, in hierarchy order); a behaviour is activated when chosen and deactivated when replaced.
public class AI_Brain : MonoBehaviour
{
	AI_BehaviourGroup[] groups;
	AI_Behaviour current;

	void Update()
	{
		AI_Behaviour next = null;
		foreach (AI_BehaviourGroup g in groups ?? (groups = GetComponentsInChildren<AI_BehaviourGroup>()))
			if (g.IsValid() && (next = g.FirstValid()) != null)
				break;
		if (next != current)
			Switch(next);
		if (current != null)
			current.Behave();
	}

	void OnDisable()
	{
		Switch(null);
	}

	void Switch(AI_Behaviour next)
	{
		if (current != null)
			current.SetActive(false);
		current = next;
		if (current != null)
			current.SetActive(true);
	}
}
