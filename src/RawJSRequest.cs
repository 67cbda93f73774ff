using UnityEngine;
/// <summary>
/// Runs the given script unchanged and returns the raw reply; the script must call cb.
/// </summary>
public class RawJSRequest : JSRequest<string>
{
	private string script;

	public RawJSRequest(string script) {
		this.script = script;
	}

	protected override string CreateRequest() {
		return this.script;
	}
	
	protected override string ParseResponse (string message) {
		return message;
	}
}
