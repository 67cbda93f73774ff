/*
 * Runs an in-game script console that stays hidden unless a config file allows it. Awake disables
 * the component so OnGUI draws nothing, then starts the Run coroutine. Run reads allow_console and
 * afterwards polls input every frame: any toggle key flips enabled, and Ctrl+Return while the
 * console is shown calls Evaluate. Evaluate cancels a pending RawJSRequest and starts a new one
 * for the script text, and its completion callback copies the result into output.
 */
using System;
using System.Collections;
using UnityEngine;

public class JSConsole : MonoBehaviour {
	public string configFile = "config.json.txt";
	public KeyCode[] toggleKeys = new KeyCode[]{KeyCode.BackQuote};
	
	private RawJSRequest req;
	
	private string script = string.Empty;
	private string output = string.Empty;
	
	void Awake() {
		// Coroutines keep running on a disabled MonoBehaviour, so Run still polls the toggle keys
		// while the console is hidden.
		enabled = false;
		
		StartCoroutine(Run());
	}
	
	IEnumerator Run() {
		SimpleConfigReader scr = new SimpleConfigReader(configFile);
		yield return scr.WaitForData();
		
		// Unless the config reads true here, the coroutine ends and no key can ever show the
		// console.
		if (!scr.data.Read<bool>("allow_console", false))
		{
			Debug.Log("Console disabled.");
			yield break;
		}
		
		// Toggle block
		while (true) {
			foreach (KeyCode kc in toggleKeys)
			if (Input.GetKeyDown(kc)) {
				enabled = !enabled;
			}
			
			if (enabled && Input.GetKeyDown(KeyCode.Return))
			if (Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl)) {
				Evaluate();
			}
			
			yield return null;
		}
	}
	
	// Just some shoddy GUI
	void OnGUI() {
		// Height is half the screen, clamped to 200..450: a 1080-pixel screen gives 450, and a
		// 300-pixel screen gives 200.
		Rect consoleRect = new Rect(0, 0, Screen.width, Mathf.Clamp(Screen.height * 0.5f, 200, 450));
		
		// Console box
		float pad = 10.0f;
		Rect consoleBox = new Rect(consoleRect.x - pad, consoleRect.y - pad, consoleRect.width + 2*pad, consoleRect.height + pad);
		GUI.Box(consoleBox, string.Empty);
		
		// Script text
		Rect scriptTitle = new Rect(consoleRect.x + 4, consoleRect.y + 4, consoleRect.width - 8, 20);
		GUI.Label(scriptTitle, "Script:");
		// The script and output areas split what is left after 64 pixels of titles, button and
		// gaps, so a height of 450 gives each area 193.
		float scriptHeight = (consoleRect.height - 40 - 24)/2;
		Rect scriptLabel = new Rect(scriptTitle.x, scriptTitle.y + scriptTitle.height + 4, scriptTitle.width, scriptHeight);
		script = GUI.TextArea(scriptLabel, script);
		
		// Evaluate button
		float evalWidth = 80;
		float evalHeight = 20;
		Rect evalButton = new Rect(scriptLabel.x + scriptLabel.width - evalWidth, scriptLabel.y + scriptLabel.height + 4, evalWidth, evalHeight);
		if(GUI.Button(evalButton, "Evaluate")) {
			Evaluate();
		}
		
		// Output text
		scriptTitle.y = scriptLabel.y + scriptLabel.height + 8;
		GUI.Label(scriptTitle, "Output:");
		// While a request is pending, the output area is drawn disabled.
		GUI.enabled = req == null;
		scriptLabel.y = scriptTitle.y + scriptTitle.height + 4;
		GUI.TextArea(scriptLabel, output);
	}
	
	public void Evaluate() {
		if(req != null)
			req.Cancel();
		
		req = new RawJSRequest(script);
		req.onComplete += rq => { output = rq.result; req = null; };
		req.Start();
	}
}
