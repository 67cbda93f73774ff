// Stand-in for the engine's scripting API: WWW, WWWForm and AssetBundle. file:// and http:// addresses are fetched for
// real (relative ones against Application.absoluteURL, or the data path where there is no page), an http reply by the next
// frame (the engine waits for it then); asset bundles come from the host program's bundle table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object mainAsset { get; internal set; }

		/// <summary>
		/// Does nothing in this stub; Unity frees the bundle here, and its loaded objects too when
		/// the argument is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<HttpResponseMessage> request;
		byte[] data;
		string failure;
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		AssetBundle bundle;
		bool finished;
		readonly int frame = Time.frameCount;

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			if (!url.Contains("://"))
				url = new Uri(new Uri(string.IsNullOrEmpty(Application.absoluteURL) ? "file://" + Application.dataPath + "/" : Application.absoluteURL), url).ToString();
			this.url = url;
			if (url.StartsWith("file://"))
			{
				try
				{
					data = File.ReadAllBytes(new Uri(url).LocalPath);
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
				{
					failure = "Couldn't open file " + new Uri(url).LocalPath;
				}
				finished = true;
			}
			else if (form == null)
				request = client.GetAsync(url);
			else
				request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
		}

		/// <summary>
		/// The version is ignored and nothing is cached in this stub; Unity keeps bundles in a
		/// cache and reuses one stored under the same version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string name = Path.GetFileNameWithoutExtension(url.Split('?')[0]);
			if (!Host.bundles.TryGetValue(name, out Func<Object> build))
				return new WWW(url);
			WWW www = new WWW(url, true);
			www.bundle = new AssetBundle { m_name = name, mainAsset = Host.Asset(build) };
			return www;
		}

		WWW(string url, bool local)
		{
			this.url = url;
			finished = true;
			data = new byte[0];
		}

		public bool isDone
		{
			get
			{
				if (!finished && Time.frameCount > frame)
				{
					finished = true;
					try
					{
						HttpResponseMessage r = request.Result;
						data = r.Content.ReadAsByteArrayAsync().Result;
						foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers)
							headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						foreach (KeyValuePair<string, IEnumerable<string>> h in r.Content.Headers)
							headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						if (!r.IsSuccessStatusCode)
							failure = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
					catch (AggregateException e)
					{
						failure = e.InnerException.Message;
						data = new byte[0];
					}
				}
				return finished;
			}
		}

		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Jumps straight from 0 to 1 in this stub; Unity reports intermediate progress while
		/// downloading.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public int bytesDownloaded { get { return isDone ? bytes.Length : 0; } }
		public int size { get { return bytesDownloaded; } }
		public int uploadedBytes { get { return 0; } }

		public Dictionary<string, string> responseHeaders { get { return isDone ? headers : new Dictionary<string, string>(); } }

		public string responseHeadersString
		{
			get
			{
				string s = "";
				foreach (KeyValuePair<string, string> h in responseHeaders)
					s += h.Key + ": " + h.Value + "\n";
				return s;
			}
		}

		public AssetBundle assetBundle
		{
			get { return bundle; }
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			tex.LoadImage(bytes);
			if (string.IsNullOrEmpty(tex.name))
				tex.name = Path.GetFileNameWithoutExtension(url);
		}

		public void Dispose()
		{
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s.Replace("+", " "));
		}
	}
}
