/*
 * On start, loads a robot through loader, then instantiates it from the JSON text in json once the
 * load has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestLoad : MonoBehaviour
{
	public TextAsset		json;
	public RobotLoader 		loader;

	IEnumerator Start ()
	{
		RobotHandle	handle;
		yield return loader.LoadRobot(out handle);
		Hashtable ht = (Hashtable)JSON.JsonDecode(json.text);
		yield return handle.Instantiate(ht, null, false);
	}
}
