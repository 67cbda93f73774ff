using UnityEngine;
using System.Collections;

public class LoadAssetBundle : MonoBehaviour {
	public string assetName;

	IEnumerator Start() {
		string url = ExternalFolder.www+"external/bundles/_DemoRobotBundle.unity3d";
		
		// Start a download of the given URL
		WWW download = new WWW(url);

		// wait until the download is done
		yield return download;

		// Instantiating the bundle keeps it loaded so that the additive scene load can find the
		// scene it contains.
		GameObject.Instantiate(download.assetBundle);

		Application.LoadLevelAdditive("_DemoRobotBundle");
	}
}
