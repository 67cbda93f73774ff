/*
 * Runs coroutines from code without its own behaviour. They run on one hidden runner object, made
 * on the first call and kept across level loads.
 */
using System.Collections;
using UnityEngine;

public static class Coroutines
{
	class Runner : MonoBehaviour
	{
	}

	static Runner runner;

	public static Coroutine Run(IEnumerator routine)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("Coroutines");
			go.hideFlags = HideFlags.HideInHierarchy;
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		return runner.StartCoroutine(routine);
	}
}
