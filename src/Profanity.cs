/*
 * Downloads a word list from ExternalFolder.www, checks its signature, and masks matching words in
 * text with asterisks. Download expects a JSON object whose "signature" equals Web.CalcSignature
 * of its "data" string. ParseFilter decodes the "words" in data into regex patterns and sets
 * ready. FilterInput throws until ready.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public class Profanity : MonoBehaviour {
	private const string PATH = "external/text/profanity.json.txt";
	
	private string[] badwords;
	private Dictionary<char, char> l33tDictonary =
		new Dictionary<char, char>() {{'3', 'e'},
									  {'@', 'a'},
									  {'!', 'i'},
									  {'4', 'a'},
									  {'1', 'i'},
									  {'7', 't'},
									  {'0', 'o'},
									  {'5', 's'},
									  {'$', 's'}};
	
	public bool ready{ get; private set;}
	
	private void Start() {
		StartCoroutine(Download());
	}
	private IEnumerator Download() {
		string url = ExternalFolder.www + PATH;
		WWW download = new WWW(url);
		
		yield return download;
		if (!string.IsNullOrEmpty(download.error)) {
			Debug.Log("Error downloading the profanity filter: " + download.error);
			NotValid();
		}
		
		Hashtable result = JSON.JsonDecode(download.text) as Hashtable;
		
		string sig  = result["signature"] as string;
		string data = result["data"]      as string;
		
		string correctSig = Web.CalcSignature(data);
		
		if(sig != correctSig) {
			Debug.Log("Incorrect signature in the profanity json");
			NotValid();
		}
		
		ParseFilter(data);
	}
	private void ParseFilter(string json) {
		Hashtable data = JSON.JsonDecode(json) as Hashtable;

		// Regex metacharacters in each word are escaped, then '*', which is left unescaped,
		// becomes a run of word characters: "ab*" becomes "ab[\w\d]*".
		badwords = ((data["words"] as ArrayList).Cast<string>().Select (s => 
			new Regex("[\\-\\[\\]\\/\\{\\}\\(\\)\\+\\?\\.\\\\\\^\\$\\|]").Replace(s,match => "\\"+match.Value ).Replace("*","[\\w\\d]*")
		)).ToArray();
		
		ready = true;
	}

	public string FilterInput(string input) {
		if(!ready) throw new System.Exception("Profanity filter isn't ready yet...");

		StringBuilder output = new StringBuilder(input);
		// Matching runs on a copy with leet characters replaced one for one, so match indices
		// still line up with output; "h3llo" is matched as "hello".
		input = ToNonL33t(input);
		
		foreach(string badword in badwords) {
			// \b anchors each pattern to whole words, matched case-insensitively.
			string wordRegex = string.Format("\\b{0}\\b", badword);
			foreach(Match match in new Regex(wordRegex, RegexOptions.IgnoreCase).Matches(input)) {
				output.Remove(match.Index, match.Length);
				output.Insert(match.Index, new string('*', match.Length));
			}
		}
		
		return output.ToString();
	}
	private string ToNonL33t(string input) {
		foreach(KeyValuePair<char, char> conversion in l33tDictonary) {
			input = input.Replace(conversion.Key, conversion.Value);
		}
		return input;
	}
	/// <summary>
	/// Stops coroutines and destroys the game object of each active MonoBehaviour, then throws,
	/// which also ends Download before ParseFilter runs.
	/// </summary>
	private void NotValid() {
		foreach (MonoBehaviour m in GameObject.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			m.StopAllCoroutines();
			if(m.gameObject != null) Destroy(m.gameObject);
		}
		
		throw new Exception("Someone messed with the profanity filter... killed application");
	}
}
