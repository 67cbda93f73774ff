using UnityEngine;
using System.Collections;

using Method = System.Collections.IEnumerator;

public abstract class WWWRequest<T> : Request<T> {
	
	private WWW request;

	protected abstract WWW CreateRequest();
	
	protected abstract T ParseResponse(string message);

	protected WWWRequest() {
	}

	public string response {
		get;
		protected set;
	}

	protected sealed override Method DoHandle() {
		// Cleared so a rerun never parses the previous text.
		response = string.Empty;
		request = CreateRequest();
		yield return request;
		// On error the response stays empty, yet ParseResponse still runs, so subclasses get ""
		// and must handle it.
		if (string.IsNullOrEmpty(request.error)) {
			response = request.text;
			Log(response);
		} else {
			Log(request.error);
		}
        
		result = ParseResponse(response);
	}

	private void Log(string text) {
		Debug.Log(string.Format("[WWW] {0}:\n{1}", request.url, text));
	}
}
