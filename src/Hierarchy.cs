/*
 * Finds components by tag or through the transform tree, and destroys objects in both play mode
 * and edit mode. Tag searches return the first match in the order of FindGameObjectsWithTag, or
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Hierarchy
{
	public static T GetComponentWithTag<T>() where T : Component
	{
		// The tag is the type's name, so PlayerInput is searched for under the tag "PlayerInput".
		return GetComponentWithTag<T>(typeof(T).Name);
	}

	public static T GetComponentWithTag<T>(string tag) where T : Component
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
		{
			T c = go.GetComponentInChildren<T>();
			if (c != null)
				return c;
		}
		return null;
	}

	public static List<T> GetComponentsWithTag<T>(string tag) where T : Component
	{
		List<T> list = new List<T>();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
			list.AddRange(go.GetComponentsInChildren<T>());
		return list;
	}

	public static Transform FindTagged(Transform root, string tag)
	{
		// Depth-first search: the root is checked before its children, and each child's whole
		// subtree is checked before the next child.
		if (root.CompareTag(tag))
			return root;
		foreach (Transform child in root)
		{
			Transform t = FindTagged(child, tag);
			if (t != null)
				return t;
		}
		return null;
	}

	public static T GetComponentInParents<T>(this Transform t) where T : Component
	{
		// The search starts with t itself and then walks up through its parents.
		for (; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
				return c;
		}
		return null;
	}

	public static void SafeDestroy(Object o)
	{
		if (o == null)
			return;
		// Destroy is deferred and works in play mode; in edit mode DestroyImmediate is used
		// instead.
		if (Application.isPlaying)
			Object.Destroy(o);
		else
			Object.DestroyImmediate(o);
	}
}
