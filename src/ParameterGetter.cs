using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParameterGetter : MonoBehaviour {

	public const string GAMEOBJECT_NAME = "Parameters";

	#region Singleton
	private static ParameterGetter _instance;

	public static ParameterGetter instance {
		get {
			// The first access creates the holder that survives scene loads and asks the page for
			// parameters. The page replies by object name, so GAMEOBJECT_NAME and
			// ReceiveParameters must match the page script.
			if (_instance == null) {
				// create a container
				var go = new GameObject(GAMEOBJECT_NAME);
				_instance = go.AddComponent<ParameterGetter>();
				DontDestroyOnLoad(go);
				// tell browser to send parameters!
				ObtainParameters();
			}
			return _instance;
		}
	}
	#endregion

	#region Private vars
	private static Dictionary<string, string> _parameters = new Dictionary<string, string>();

	#endregion


	#region Public interface
	public static bool ready {
		get;
		private set;
	}


	#region Main works
	/// <summary>
	/// Reading before the reply only logs a warning and returns whatever has arrived, possibly
	/// nothing.
	/// </summary>
	private static Dictionary<string, string> parameters {
		get {
			if (!ready)
				Debug.LogWarning("Not ready!");
			return _parameters;
		}
	}

	public static Coroutine WaitForParameters() {
		return instance.StartCoroutine(instance._WaitForParameters());
	}

	private IEnumerator _WaitForParameters() {
		var waitTimer = new Timer(2, true);
		// Stops once parameters arrive or waitTimer turns false; only the second case logs an
		// error.
		while (!ready && waitTimer) {
			yield return null;
		}
		if (!ready)
			Debug.LogError("Unable to retrieve parameters - wait time expired.");
	}

	public static string GetParameter(string s) {
		return GetParameter(s, string.Empty);
	}

	/// <summary>
	/// A missing key returns defaultValue; the one-argument form uses the empty string.
	/// </summary>
	public static string GetParameter(string s, string defaultValue) {
		string result;
		if (parameters.TryGetValue(s, out result))
			return result;
		return defaultValue;
	}
	#endregion
	#endregion

	private static void ObtainParameters() {
		Application.ExternalCall("sendInitVariables", GAMEOBJECT_NAME, "ReceiveParameters");
	}

	public void ReceiveParameters(string query) {
		// Splitting happens before unescaping, so an encoded '&' or '=' inside a value stays in
		// it. For example, "a=1&b=2" yields a and b.
		var variables = query.Split('&');
		foreach (var v in variables) {
			var nd = v.Split('=');
			// Pieces without exactly one '=' are skipped.
			if (nd.Length == 2) {
				var name = WWW.UnEscapeURL(nd[0]).Trim();
				var value = WWW.UnEscapeURL(nd[1]).Trim();
				// A repeated name makes Add throw, which drops the rest and leaves ready false.
				_parameters.Add(name, value);
				Debug.Log(string.Format("[ParameterGetter] Received '{0}': '{1}'", name, value), this);
			}
		}
		ready = true;
		Debug.Log("[PG] - Parameters received!");
	}
}
