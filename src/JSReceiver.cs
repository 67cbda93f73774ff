using UnityEngine;

public class JSReceiver : MonoBehaviour {

	public const string RESPONSE_FUNCTION_NAME = "OnJSResponse";
	
	public event System.Action<string> onResponse;

	/// <summary>
	/// The page calls this by RESPONSE_FUNCTION_NAME through SendMessage, so the name must stay in
	/// step. With no listener the message is dropped with a warning.
	/// </summary>
	public void OnJSResponse(string message) {
		if (onResponse == null) {
			Debug.LogWarning(string.Format("{0} received feedback, but has no callback attached.", name), this);
		} else {
			onResponse(message);
		}
	}
}
