using System.Collections.Generic;
using UnityEngine;

// Locks the cursor for play unless a registered element (a menu or screen) is active.
public class MouseLock : MonoBehaviour
{
	public interface MouseElement
	{
		bool isActive { get; }
	}

	readonly List<MouseElement> elements = new List<MouseElement>();

	public void RegisterElement(MouseElement element)
	{
		if (!elements.Contains(element))
			elements.Add(element);
	}

	public void UnRegisterElement(MouseElement element)
	{
		elements.Remove(element);
	}

	void Update()
	{
		Screen.lockCursor = !elements.Exists(e => e.isActive);
	}
}
