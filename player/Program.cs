using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The start: fills the engine stand-in's scene and bundle tables, loads build index 0, runs frames,
// feeds input from a script and prints what the screen shows.
public static class Program
{
	public static int Main(string[] args)
	{
		List<string> rest = args.ToList();
		bool designer = rest.Remove("designer");
		Start(designer, Console.WriteLine);
		if (rest.Count == 0)
			Host.Run(400);
		else
			new Script(File.ReadAllLines(rest[0])).Run();
		return 0;
	}

	public static void Start(bool designer, Action<string> output)
	{
		Host.Reset();
		Application.dataPath = Path.Combine(Build.root, "src");
		Host.print = line => output("[" + Time.frameCount + "] " + line);
		Application.external = Host.print;
		string last = "";
		Host.shown = drawn =>
		{
			string screen = string.Join("\n", drawn.Select(c => "  " + c.kind + " \"" + c.text + "\" (" + Mathf.RoundToInt(c.screen.x) + "," + Mathf.RoundToInt(c.screen.y) + " " + Mathf.RoundToInt(c.screen.width) + "x" + Mathf.RoundToInt(c.screen.height) + ")"));
			if (screen != last)
				Host.print("screen:\n" + (screen == "" ? "  (nothing)" : screen));
			last = screen;
		};
		if (designer)
			DesignerScenes.Fill();
		else
			GameScenes.Fill();
		Host.LoadLevel(0);
	}
}
