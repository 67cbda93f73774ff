using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using Method = System.Collections.IEnumerator;

public abstract class JSRequest<T> : Request<T>
{
	public const string CALLBACK_FUNCTION_NAME = "cb";

	#region JS code templates
	/// <summary>
	/// Doubled braces escape string.Format. The script runs with cb(msg) routing msg back to this
	/// request's object, and the request only finishes once the script calls cb.
	/// </summary>
	private const string CODE_TEMPLATE = "(function() {{ var go = '{0}'; var fn = '{1}'; var {2} = function(msg) {{ GetUnity().SendMessage(go, fn, msg); }}; {3} }})();";
	#endregion


	#region Grouping command - single grouping object

	private const string GAMEOBJECT_NAME_FORMAT = "JSRequest_{0}";
	private static Transform _groupingTransform;

	public static Transform groupingTransform {
		get {
			if (_groupingTransform == null) {
				var go = new GameObject("JavaScript Requests");
				_groupingTransform = go.transform;
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			return _groupingTransform;
		}
	}
	#endregion


	// unique object generation
	private int _id = -1;
	
	public int id { 
		get {
			// Assigned lazily on first read from a counter shared by every JSRequest<T>.
			if (_id < 0) { // allow reading derived id first
				_id = ++ JSRequestIds.lastId;
			}
			return _id;
		}
	}

	private GameObject gameObject;
	private JSReceiver receiver;
	
	protected JSRequest() {
	}

	public string response {
		get;
		private set;
	}
	#region Abstract functions
	protected abstract string CreateRequest();
	protected abstract T ParseResponse(string message);
	#endregion

	#region Coroutine behaviour
	protected sealed override Method DoHandle() {
		// If the request is cancelled mid-wait, this handler removes the receiver object.
		onCancelled += OnCancel;

		// Grouping components
		gameObject = new GameObject(string.Format(GAMEOBJECT_NAME_FORMAT, id));
		gameObject.transform.parent = groupingTransform;

		// JSReceiver component
		receiver = gameObject.AddComponent<JSReceiver>();
		receiver.onResponse += OnResponse;

		// Keeps the receiver alive across scene loads while a reply is pending.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);

		// Set before the script runs so OnResponse can clear it whenever the reply arrives.
		waiting = true; // turned off when response is received

		string script = CreateRequest();
		var js = String.Format(CODE_TEMPLATE, this.gameObject.name, JSReceiver.RESPONSE_FUNCTION_NAME, 
		                       CALLBACK_FUNCTION_NAME, script);
		Application.ExternalEval(js);

		// The editor has no page, so GetEditorResponse supplies the reply (empty by default) with
		// no wait.
		if (Application.isEditor) {
			response = GetEditorResponse();
		} else {
			// wait until we hear from JS
			while (waiting) {
				// There is no timeout; only a reply or a cancel ends this wait.
				yield return null;
			}
		}

		result = ParseResponse(response);

		// Also unsubscribes the cancel handler.
		this.CleanUp();
	}

	private void CleanUp() {
		onCancelled -= OnCancel;
		Hierarchy.SafeDestroy(gameObject);
	}

	private void OnCancel(Request<T> req) {
		CleanUp();
	}

	private bool waiting;

	private void OnResponse(string message) {
		response = message;
		waiting = false;
	}

	#endregion

	private static object GetResponseData(string responseString) {
		Hashtable obj = (Hashtable)JSON.JsonDecode(responseString);
		var response = ResponseObject.Create(obj);
		return response.data;
	}

	protected virtual string GetEditorResponse() {
		return string.Empty;
	}
}

static class JSRequestIds
{
	public static int lastId = -1;
}
