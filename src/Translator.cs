using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds one sheet's key-to-text map plus image slots for values that name image files.
/// </summary>
public class Translator
{
	// Loaded from TextAsset/text file
	public Dictionary<string, string> dictionary { get; private set; }
	public string language { get; private set; }

    // The translator stores the image names, and then stores the actual images after downloading it
    // This allows downloaded displays of loaded images to be shown much much faster
    private Dictionary<string, ImageHolder> imageHolders = new Dictionary<string, ImageHolder>();
    public readonly static string[] IMAGE_EXTENSIONS = { ".jpg", ".jpeg", ".png", ".gif" };

	private Translator() { }
	private Translator(string text) : this(text, "<unnamed>") { }
    public Translator(TextAsset textFile) : this(textFile.text, textFile.name) { }
	/// <summary>
	/// Throws if text is not a JSON object with a "sheet" object.
	/// </summary>
	public Translator(string text, string name)
	{
		LoadDictionary(text, name);
	}
	
	/*
	The code looks for a unique string of "sheet"
	
	format
	{"sheet":{"string1":"string1 contents"...}}
	*/
	protected static Hashtable Parse(string text)
    {
        object obj = JSON.JsonDecode(text);
        if (obj == null || !JSON.LastDecodeSuccessful())
        {
            Debug.LogError(JSON.GetLastErrorIndex() + ": " + JSON.GetLastErrorSnippet());
        }
        else if (obj is Hashtable)
        {
            Hashtable ht = (Hashtable)obj;
            if (ht.Contains("sheet") && ht["sheet"] is Hashtable)
            {
                return ht;
            }
        }

        return null;
    }
    private Dictionary<string, string> MakeDictionary(Hashtable ht)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach(DictionaryEntry entry in ht)
        {
            // Keys are lowered here and in Translate so lookups ignore case; keys that collide
            // after lowering make Add throw.
            string key = entry.Key.ToString().ToStickyLower();
            string value = entry.Value.ToString();
            dict.Add(key, value);

            // make image key value to the file name
            if (IsImage(value))
            {
                // Only the part after the last '/' is kept; DownloadImages later joins it to the
                // sheet directory.
                string filename = value.Substring(value.LastIndexOf("/") + 1);
                GetImageHolder(key).filename = filename;
            }
        }

        return dict;
    }
    private static bool IsImage(string val)
    {
        foreach (string str in IMAGE_EXTENSIONS)
        {
            if (val.EndsWith(str))
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Download all the referenced images for this translator
    /// </summary>
    /// <param name="fileDir">The directory in which the images are stored</param>
    /// <returns></returns>
	public Coroutine DownloadImages(string fileDir)
    {
        return Coroutines.Run(_DownloadImages(fileDir));
    }
    /// <summary>
    /// Slots already holding a downloaded image or without a file name are skipped, so repeated calls fetch
    /// only what is missing.
    /// </summary>
    private IEnumerator _DownloadImages(string fileDir)
    {
        foreach (var entry in imageHolders)
        {
            ImageHolder holder = entry.Value;
            // inside the image holder there's both a filename and a texture
            // if the texture is already loaded there's no need to check files
            if (holder.downloaded || string.IsNullOrEmpty(holder.filename)) continue;

            string url = string.Format("{0}{1}", fileDir, holder.filename);
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                // Loads into the same texture object handed out earlier, so existing users see the
                // image without fetching it again.
                Texture2D tex = GetTexture(entry.Key);
                www.LoadImageIntoTexture(tex);
                holder.downloaded = true;
                Debug.Log(string.Format("[Localization] Downloaded image: {0}", www.url), tex);
            }
            else
            {
                Debug.LogError(string.Format("[Localization] Unable to download image from {0}", www.url));
            }
        }
    }

	public void LoadDictionary(string text, string name)
	{
		Hashtable json = Parse(text);

		if(json != null)
		{
            dictionary = MakeDictionary((Hashtable)json["sheet"]);
		}
		else
		{
			throw new System.Exception(string.Format("TextAsset '{0}' is invalid!\n\"{1}\"\n", name, text));
		}
	}

	/// <summary>
	/// Missing dictionary or key returns "__" plus the lowered key. Placeholders are 1-based:
	/// "&lt;&lt;1&gt;&gt;" gets replacements[0].
	/// </summary>
	public string Translate(string word, params string[] replacements)
	{
		word = word.ToStickyLower();
		if(dictionary == null)
			return string.Format("__{0}", word);

		string result;
		if(dictionary.TryGetValue(word, out result))
		{
			int num = replacements.Length;


			if(num > 0)
			{
				StringBuilder sb = new StringBuilder(result);

				// Capacity 6 fits "<<n>>" for single-digit n; longer ones just grow the builder.
				StringBuilder repl = new StringBuilder(6);
				for (int i = 0; i < num; i++)
				{
					repl.Length = 0;
					repl.Append("<<");
					repl.Append((i+1).ToString());
					repl.Append(">>");
					sb.Replace(repl.ToString(), replacements[i]);
				}
				result = sb.ToString();
			}

			return result;
		}

		return string.Format("__{0}", word);
	}

    /// <summary>
    /// Used for retrieving a texture holder that might have a null texture, but always has the file path
    /// Mostly for internal use ony
    /// </summary>
    /// <param name="key">The key of the text associated with the image</param>
    /// <returns></returns>
    private ImageHolder GetImageHolder(string key)
    {
        ImageHolder holder;
        if (!imageHolders.TryGetValue(key, out holder))
        {
            holder = new ImageHolder();
            imageHolders.Add(key, holder);
        }

        return holder;
    }
    
    /// <summary>
    /// Get the texture associated with the given key. If the key result isn't an image or is not found, the texture will be blank
    /// </summary>
    /// <param name="key">The key associated with the image name</param>
    /// <returns></returns>
    public Texture2D GetTexture(string key)
    {
        ImageHolder holder = GetImageHolder(key);

        if (holder.texture == null)
        {
            Texture2D blank = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            blank.SetPixel(0, 0, Color.clear);
            blank.Apply();
            GameObject.DontDestroyOnLoad(blank);
            holder.texture = blank;
        }
        return holder.texture;
    }


	public void DebugContent()
	{
		Debug.Log("Dictionary:");
		foreach(KeyValuePair<string, string> pair in dictionary)
		{
			Debug.Log(pair.Key + " : " + pair.Value);
		}
	}

    /// <summary>
    /// Simple internal class to keep track of the images between loads
    /// </summary>
    private class ImageHolder
    {
        public string filename;
        public Texture2D texture;
        public bool downloaded;
    }
}
