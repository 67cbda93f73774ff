// Stand-in for the outside JSON parser: objects as Hashtable, arrays as ArrayList, numbers as double.
using System;
using System.Buffers;
using System.Collections;
using System.Text;
using System.Text.Json;

public static class JSON
{
	static int lastErrorIndex = -1;
	static string lastErrorSnippet = string.Empty;

	public static object JsonDecode(string json)
	{
		try
		{
			// A null string throws ArgumentNullException here, where the real parser returns null.
			// Nesting deeper than JsonDocument's default limit of 64 fails and returns null; the
			// real recursive parser has no such limit.
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				lastErrorIndex = -1;
				return ToObject(doc.RootElement);
			}
		}
		catch (JsonException e)
		{
			int i = 0;
			for (long n = e.LineNumber ?? 0; n > 0; n--)
				i = json.IndexOf('\n', i) + 1;
			lastErrorIndex = Math.Min(i + (int)(e.BytePositionInLine ?? 0), json.Length);
			int start = Math.Max(0, lastErrorIndex - 10);
			lastErrorSnippet = json.Substring(start, Math.Min(json.Length, lastErrorIndex + 10) - start);
			return null;
		}
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable ht = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject())
				ht[p.Name] = ToObject(p.Value);
			return ht;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(ToObject(item));
			return list;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		}
		return null;
	}

	public static string JsonEncode(object json)
	{
		ArrayBufferWriter<byte> buffer = new ArrayBufferWriter<byte>();
		using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer))
			Write(writer, json);
		return Encoding.UTF8.GetString(buffer.WrittenSpan);
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		if (value == null)
			w.WriteNullValue();
		else if (value is string)
			w.WriteStringValue(value.ToString());
		else if (value is bool)
			w.WriteBooleanValue((bool)value);
		else if (value is IDictionary)
		{
			w.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				w.WritePropertyName(entry.Key.ToString());
				Write(w, entry.Value);
			}
			w.WriteEndObject();
		}
		else if (value is IEnumerable)
		{
			w.WriteStartArray();
			foreach (object item in (IEnumerable)value)
				Write(w, item);
			w.WriteEndArray();
		}
		else
			w.WriteNumberValue(Convert.ToDouble(value));
	}

	public static bool LastDecodeSuccessful()
	{
		return lastErrorIndex == -1;
	}

	public static int GetLastErrorIndex()
	{
		return lastErrorIndex;
	}

	public static string GetLastErrorSnippet()
	{
		return lastErrorSnippet;
	}
}
