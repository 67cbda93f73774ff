using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// What a scene file would hold, made in code: objects with their tags and components, placeholder art
// and the 2D layout read from a plain table.
public static class Build
{
	public static readonly string root = FindRoot();

	static string FindRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj")))
			dir = Path.GetDirectoryName(dir);
		return dir;
	}

	public static GameObject Obj(string name, string tag = null, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null)
			set(c);
		return c;
	}

	static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

	// Missing art: a blank texture that keeps its name.
	public static Texture2D Tex(string name, int size = 64)
	{
		if (!textures.TryGetValue(name, out Texture2D t) || t == null)
			textures[name] = t = new Texture2D(size, size) { name = name };
		return t;
	}

	// Missing sound: a silent clip of the given length.
	public static AudioAsset Sound(string name, float length = 0.5f)
	{
		AudioAsset a = new AudioAsset { name = name };
		a.clip = new AudioClip { name = name, length = length };
		return a;
	}

	public static GUIStyleAsset Style(string name)
	{
		return new GUIStyleAsset { name = name, guiStyle = new GUIStyle { name = name } };
	}

	public static TextAsset Text(string path)
	{
		return new TextAsset(File.ReadAllText(Path.Combine(root, path))) { name = Path.GetFileNameWithoutExtension(path) };
	}

	// The 2D layout: one Element2D a line of the table, "IDENTIFIER x y width height [depth=N]
	// [style=NAME] [table=COLUMNS,ROWS] [text=TEXT]", at the stand-in's 1280x720 screen.
	public static GameObject Layout(string table, GameObject parent)
	{
		foreach (string raw in File.ReadAllLines(Path.Combine(root, "player", table)))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Element2D e = Obj(w[0], "Element2D", parent).Add<Element2D>();
			e.identifier = w[0];
			e.rect = new Rect(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
			for (int i = 5; i < w.Length; i++)
			{
				string[] kv = w[i].Split('=', 2);
				if (kv[0] == "depth")
					e.depth = int.Parse(kv[1]);
				else if (kv[0] == "style")
					e.style = (StyleType)Enum.Parse(typeof(StyleType), kv[1]);
				else if (kv[0] == "table")
				{
					e.tableSettings.columns = int.Parse(kv[1].Split(',')[0]);
					e.tableSettings.rows = int.Parse(kv[1].Split(',')[1]);
				}
				else if (kv[0] == "text")
				{
					e.content.text = string.Join(" ", w, i, w.Length - i).Substring(5);
					break;
				}
			}
		}
		return parent;
	}
}
