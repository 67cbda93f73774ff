using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The start: fills the engine stand-in's scene and bundle tables, loads build index 0 (or the scene --level names, as the
// editor plays the open scene), runs frames, feeds input from a script and prints what the screen shows. The web mode
// (--web) plays the page: the stand-in server on this machine (--host, --port; --empty-once PATH: its next reply for that
// address is empty; --server-data FILE: it starts from that file, if there is one, and keeps what is posted there) serves
// the page's files and the game's endpoints.
public static class Program
{
	public static string host = "127.0.0.1", store;
	public static int port;
	public static PageServer server;

	public static int Main(string[] args)
	{
		List<string> rest = args.ToList();
		bool designer = rest.Remove("designer"), web = rest.Remove("--web");
		string empty = Option(rest, "--empty-once", null), level = Option(rest, "--level", null);
		host = Option(rest, "--host", host);
		store = Option(rest, "--server-data", null);
		port = int.Parse(Option(rest, "--port", "0"));
		Start(designer, Console.WriteLine, web, level);
		if (web)
			server.emptyOnce = empty;
		if (rest.Count == 0)
			Host.Run(400);
		else
			new Script(File.ReadAllLines(rest[0])).Run();
		return 0;
	}

	static string Option(List<string> args, string name, string value)
	{
		int i = args.IndexOf(name);
		if (i < 0)
			return value;
		value = args[i + 1];
		args.RemoveRange(i, 2);
		return value;
	}

	public static void Start(bool designer, Action<string> output, bool web = false, string level = null)
	{
		Host.Reset();
		Application.dataPath = Path.Combine(Build.root, "src");
		object gate = new object();
		Host.print = line => { lock (gate) output("[" + Time.frameCount + "] " + line); };
		if (web && server == null)
		{
			server = new PageServer(Application.dataPath, host, port, store) { log = line => Host.print("server: " + line) };
			if (store != null)
				Host.print("server: " + store + ": unlocked " + server.state["unlocked"] + ", scores " + server.state["scores"].ToJsonString());
		}
		Application.isEditor = !web;
		Application.platform = web ? RuntimePlatform.WindowsWebPlayer : RuntimePlatform.WindowsEditor;
		Application.absoluteURL = web ? server.url : "";
		Application.external = Host.print;
		string last = "";
		Host.shown = drawn =>
		{
			string screen = string.Join("\n", drawn.Select(c => "  " + c.kind + " \"" + c.text + "\" (" + Mathf.RoundToInt(c.screen.x) + "," + Mathf.RoundToInt(c.screen.y) + " " + Mathf.RoundToInt(c.screen.width) + "x" + Mathf.RoundToInt(c.screen.height) + ")").Concat(World()));
			if (screen != last)
				Host.print("screen:\n" + (screen == "" ? "  (nothing)" : screen));
			last = screen;
		};
		if (designer)
			DesignerScenes.Fill();
		else
			GameScenes.Fill();
		Host.LoadLevel(level == null ? 0 : Host.scenes.FindIndex(s => s.Key == level));
	}

	// What the main camera shows of the world: the 3D texts and the meshes painted with a picture, in its view (no rect,
	// as they move with the camera).
	static IEnumerable<string> World()
	{
		Camera camera = Camera.main;
		if (camera == null)
			yield break;
		foreach (Renderer r in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)))
		{
			Vector3 v = camera.WorldToViewportPoint(r.transform.position);
			if (!r.enabled || v.z <= 0f || v.x < 0f || v.x > 1f || v.y < 0f || v.y > 1f)
				continue;
			TextMesh text = r.GetComponent<TextMesh>();
			Texture picture = r.sharedMaterial == null ? null : r.sharedMaterial.mainTexture;
			if (text != null && text.text != "")
				yield return "  Text3D \"" + text.text + "\"";
			else if (text == null && picture is Texture2D && picture.name != "")
				yield return "  Mesh \"" + picture.name + "\"";
		}
	}
}
