using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class SimpleConfigReader
{
	public class Data
	{
		readonly Hashtable values;

		public Data(Hashtable values)
		{
			this.values = values;
		}

		/// <summary>
		/// A missing key gives defaultValue. A present value goes through Convert.ChangeType with
		/// the invariant culture, so a JSON number 2.5 read as int gives 2, rounded to even.
		/// </summary>
		public T Read<T>(string key, T defaultValue)
		{
			object v = values == null ? null : values[key];
			return v == null ? defaultValue : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}
	}

	public Data data { get; private set; }

	public SimpleConfigReader(string file)
	{
		Coroutines.Run(Load(ExternalFolder.www + "external/" + file));
	}

	IEnumerator Load(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
			Debug.LogWarning("Could not read config " + url + ": " + www.error);
		// Data is set even after an error, so anything in Wait stops waiting.
		data = new Data(string.IsNullOrEmpty(www.error) ? JSON.JsonDecode(www.text) as Hashtable : null);
	}

	public Coroutine WaitForData()
	{
		return WaitForData(null);
	}

	public Coroutine WaitForData(Action whileWaiting)
	{
		return Coroutines.Run(Wait(whileWaiting));
	}

	/// <summary>
	/// Calls whileWaiting once per frame until data exists; if data is already set, it ends at once
	/// without calling it.
	/// </summary>
	IEnumerator Wait(Action whileWaiting)
	{
		while (data == null)
		{
			if (whileWaiting != null)
				whileWaiting();
			yield return null;
		}
	}
}
