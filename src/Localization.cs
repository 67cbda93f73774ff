using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Loads one translator per sheet and exposes static lookups; until loading ends every sheet has an
/// empty placeholder translator.
/// </summary>
public class Localization : Initializer
{
	public string editorRoot = "external/localization/";
	
	// example string
	// "{\"sheet\":{\"EXAMPLE MIRROR_TEXT\":\"EXAMPLE LOCALIZED_TEXT\"}}"
	private const string MIRROR_TEXT = "{\"sheet\":{}}";

	public const string INDEX_FILE = "index.json";
	private const string DEFAULT_LANGUAGE = "BASE";

    // do not set bundle identifier to the same as a sheet name, this messes with the index.json file content resolution
    public string[] sheetIdentifiers = { "Game", "Images" };
    public const string DEFAULT_IMG_SHEET = "Images";
	public static string language = DEFAULT_LANGUAGE;
    private static Dictionary<string, Translator> translators;

    protected void Awake()
    {
        // instantiate a translator for every sheet
        translators = sheetIdentifiers.ToDictionary(id => id.ToStickyLower(), id => new Translator(MIRROR_TEXT, id.ToStickyLower()));
        // also add a "mirror" translator for when a sheet doesn't exist
        translators.Add("mirror", new Translator(MIRROR_TEXT, "mirror"));
    }

	/// <summary>
	/// Unknown sheets fall back to the "mirror" translator, which holds no keys and so returns
	/// "__key" for every lookup.
	/// </summary>
	private static Translator GetTranslator(string sheet)
	{
        Translator translator = null;
        if (translators.TryGetValue(sheet.ToStickyLower(), out translator))
        {
            return translator;
        }
        else
        {
			// if we didn't get the right translator, return the failsafe they promised me always existed
            return translators["mirror"];
		}

	}

	/// <summary>
	/// Shortcut for the "game" sheet.
	/// </summary>
	public static string Translate(string key, params string[] replacements)
	{
		return TranslateSheet("game", key, replacements);
	}
	
	public static string TranslateSheet(string sheet, string key, params string[] replacements)
	{
        // A null key returns a fixed error string instead of throwing.
        if (key == null)
            return "localization error";

		return GetTranslator(sheet).Translate(key, replacements);
	}

    public static Texture2D GetImage(string sheet, string key)
    {
        return GetTranslator(sheet).GetTexture(key);
    }
    
	public static bool loadingFinished { get; private set; }

    public override bool finished { get { return loadingFinished; } }

    /// <summary>
    /// Language must be known before the sheets are fetched, so the two steps run in sequence.
    /// </summary>
    public override IEnumerator Initialize()
    {
        yield return StartCoroutine(RetreiveLanguage());
        yield return StartCoroutine(RetreiveTranslator());

		loadingFinished = true;
	}

	private IEnumerator RetreiveLanguage()
	{
		// I know it ain't pretty but it works like I want it to
		if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			// Desktop players read the language from a file; on failure the previous value, "BASE"
			// by default, is kept.
			WWW download = new WWW(ExternalFolder.www + "external/language.txt");
			yield return download;
			if(string.IsNullOrEmpty(download.error))
			{
                language = download.text;
				Debug.Log("Loaded language from file: " + language);
			}
			else
			{
				Debug.Log("Could not load languagefile: " + download.error + " defaulting to: " + language);
				yield break;
			}
		}
		else
		{
			yield return ParameterGetter.WaitForParameters();
			// Other platforms take the language from page parameters, falling back to the current
			// value.
			string newLang = ParameterGetter.GetParameter("language", language);
			if(!string.IsNullOrEmpty(newLang))
            {
                language = ParameterGetter.GetParameter("language", language);
                
            }
			else
            {
				Debug.LogError("Could not retrieve language parameter! Defaulting to '" + language + "'");
            }
        }
    }

	private string GetFileDirectory()
	{
		// in the editor it's the "editorRoot" path inside the folder configured as the external folder
		if(Application.isEditor) {
			// Ensures a trailing slash so file names can be appended directly.
			string newRoot = editorRoot.EndsWith("/") ? editorRoot : string.Format("{0}/", editorRoot);
			// An https root is used as is; anything else is relative to the external folder.
			return newRoot.StartsWith("https://") ? newRoot : string.Format("{0}{1}", ExternalFolder.www, newRoot);
		}
		else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			return ExternalFolder.www + "external/localization/";
		}
		else
		{
			return ParameterGetter.GetParameter("localization_url", "external/localization/");
        }

	}

	private IEnumerator RetreiveTranslator()
	{
		string path = GetFileDirectory();
		// Built in a local dictionary and swapped in at the end, so lookups keep using the old
		// translators while downloading.
		Dictionary<string, Translator> translators = new Dictionary<string, Translator>();
		WWW index = new WWW(path + INDEX_FILE);
		
        Hashtable ht = new Hashtable(index.responseHeaders);
        foreach(DictionaryEntry entry in ht)
        {
             UnityEngine.Debug.Log(" K "+entry.Key + ": V " + entry.Value);
        }
        UnityEngine.Debug.LogError("index.url="+index.url);

        if(index.error != null)
        {
            UnityEngine.Debug.LogError("index.error="+index.error);
        }
		yield return index;

		// On a failed index or parse, the placeholder translators stay in place.
		if (!string.IsNullOrEmpty(index.error))
		{
			Debug.LogError(string.Format("Unable to download index.json file at {0}\nError:\"{1}\"", index.url, index.error)+"size="+index.size+"uploadProgress="+index.uploadProgress+"text="+index.text+"uploadedBytes="+index.uploadedBytes+"responseHeadersString="+index.responseHeadersString+"progress="+index.progress+"bytesDownloaded="+index.bytesDownloaded);
			yield break;
		}
		Hashtable json = JSON.JsonDecode(index.text) as Hashtable;
        if (json == null)
        {
            Debug.LogError("error parsing "+json);
            yield break;
        }
        
		// when we're not downloading from a bundle, it's easy to access the files from a central folder
        	foreach (string fileIdentifier in sheetIdentifiers)
        	{
				// Drops the first seven characters of the index entry to get the file name; a
				// missing entry is logged and the sheet keeps falling back to the mirror.
				string entryName = json[fileIdentifier] as string;
				if (entryName == null)
				{
					Debug.LogError("No index entry for sheet " + fileIdentifier);
					continue;
				}
				string filename = entryName.Substring(7);
            	string fileURL = string.Concat(path, filename);
            	WWW download = new WWW(fileURL);
            	yield return download;
            	if (string.IsNullOrEmpty(download.error))
            	{
                	// Translator throws when the sheet text is not valid sheet JSON.
                	Translator t = new Translator(download.text, fileIdentifier.ToStickyLower());
					// Translator.DownloadImages() will internally verify whether or not the download was successful
					yield return t.DownloadImages(path);
                	translators.Add(fileIdentifier.ToStickyLower(), t);
            	}
            	else
            	{
                	Debug.LogError("Unable to download file at " + fileURL + "\nError: " + download.error);
            	}
        	}

        

		// Mirror fallback is always re-added because GetTranslator depends on it existing.
		translators.Add("mirror", new Translator(MIRROR_TEXT, "mirror"));
		Localization.translators = translators;
	}
}
