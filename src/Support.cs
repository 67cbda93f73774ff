/*
 * Static helpers for web requests: salted hashes, query strings, a JSON success check and the
 * page's base address. Hash objects are created on first use and kept in static fields for later
 * calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Linq;

public class Support
{
    public enum Encryption
    {
        MD5,
        SHA256
    }
    public const string hashKey = "YOUR_HASH_KEY";

    private static SHA256 sha = null;
    private static MD5 md5 = null;
	private static string webRoot = string.Empty;
	private static string editorWebRoot = "http://dev.webroot.example/internal/fb/";

    /// <summary>
    /// Set once in the static constructor from Application.unityVersion and logged.
    /// </summary>
    public static readonly Version unityVersion;
    static Support()
    {
        unityVersion = new Version(Application.unityVersion);
		Debug.Log(string.Format("Unity version: {0}\n({1})", unityVersion, Application.unityVersion));
    }

	public static string absoluteAddress
	{
		get
		{
			if(Application.isEditor)
				return editorWebRoot;

			if(webRoot == null || string.IsNullOrEmpty(webRoot))
			{
				// Keeps everything up to and including the last '/', so a page path ending in
				// /game/index.html yields one ending in /game/; the result is cached in webRoot.
				int lastIndex = Application.absoluteURL.LastIndexOf('/');
		        webRoot = Application.absoluteURL.Substring(0, lastIndex+1);
			}
	        return webRoot;
		}
	}
	
    /// <summary>
    /// Creates the MD5 or SHA256 object on first use and reuses it; an unmatched enum value returns
    /// null.
    /// </summary>
    private static byte[] GetCrypt(byte[] bytes, Encryption e)
    {
        byte[] result = null;
        switch (e)
        {
            case Encryption.MD5:
                if (md5 == null)
                    md5 = MD5.Create();
                result = md5.ComputeHash(bytes);
                break;
            case Encryption.SHA256:
                if (sha == null)
                    sha = new SHA256Managed();
                result = sha.ComputeHash(bytes);
                break;
        }
        return result;
    }

    public static string GetHash(string data)
    {
        return GetHash(data, Encryption.SHA256);
    }
    public static string GetHash(string data, Encryption e)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(data);
        builder.Append(hashKey);
        // The data is suffixed with hashKey before hashing, and Encoding.Default depends on the
        // platform code page for non-ASCII text.
        byte[] results = GetCrypt(Encoding.Default.GetBytes(builder.ToString()), e);
        builder.Length = 0;

        for (int i = 0; i < results.Length; i++)
        {
            // Two lowercase hex digits per byte give 64 characters for SHA256 and 32 for MD5.
            builder.Append(results[i].ToString("x2"));
        }

        return builder.ToString();
    }
    public static string MakeQuery(Dictionary<string, string> parameters)
    {
        if (parameters == null || parameters.Count < 1) return string.Empty;

        StringBuilder builder = new StringBuilder();

        foreach (KeyValuePair<string, string> pair in parameters)
        {
            builder.Append('&').Append(pair.Key).Append('=').Append(WWW.EscapeURL(pair.Value));
        }

        // Every pair is prefixed with '&', then the first one is swapped for '?', so {a:1, b:2}
        // gives ?a=1&b=2. Only values are escaped.
        return builder.Replace('&', '?', 0, 1).ToString();
    }

    public static bool IsSuccessfulRequest(WWW req)
    {
        // True only when the request is done, has no error and its JSON has a "code" that parses
        // to 1; any decode or parse exception gives false.
        if (req.isDone && string.IsNullOrEmpty(req.error))
        {
            try
            {
                Hashtable ht = JSON.JsonDecode(req.text) as Hashtable;
                int returnCode = int.Parse(ht["code"].ToString());
                return returnCode == 1;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        return false;
    }
}
