using UnityEngine;
using System.Collections;

public class ResponseObject {

	public enum ResponseCode {
		SUCCESS = 1,
		INVALID_PARAMETERS = -1,
		NOT_LOGGED_IN = -2,
		UNAUTHORIZED = -3,
	}

	public ResponseObject(ResponseCode code, string message, object data) {
		this.code = code;
		this.message = message;
		this.data = data;
	}

	public ResponseCode code {
		get;
		private set;
	}
	
	public string message {
		get;
		private set;
	}
	
	public object data {
		get;
		private set;
	}
	
	//Parses a response object
	public static ResponseObject Create(Hashtable obj) {
		
		// "code", "message" and "data" must exist; a missing code or message throws. Enum.ToObject
		// accepts unlisted numbers, so 5 becomes (ResponseCode)5 rather than failing.
		int codeType = int.Parse(obj["code"].ToString());
		ResponseCode responseCode = (ResponseCode)System.Enum.ToObject(typeof(ResponseCode), codeType);
		
		string message = obj["message"].ToString();
		object data = obj["data"];
		
		return new ResponseObject(responseCode, message, data);
	}
}
