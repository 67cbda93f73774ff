/*
 * Creates robot handles and marks each one valid once a rig prefab is available, loading the rig
 * bundle only when no prefab is assigned or cached.
 */
using UnityEngine;
using System.Collections;

public class RobotLoader : MonoBehaviour
{
	public const string RIG_FILE = "normal_rig";

	public BundleLoader loader;

	public GameObject rigPrefab;

	public Coroutine LoadRobot(out RobotHandle handle)
	{
		handle = new RobotHandle();	
		return StartCoroutine(LoadRobotImpl(handle));
	}

	private IEnumerator LoadRobotImpl(RobotHandle handle)
	{
		if(rigPrefab == null)
		{
			BundleLoader.BundleHandle bundle;
			yield return loader.LoadBundle(RIG_FILE, out bundle);
			// Cached, so later LoadRobot calls skip the bundle load.
			rigPrefab = bundle.prefab;
		}

		handle.rigPrefab = rigPrefab;
		handle.MarkValid();
	}
}
