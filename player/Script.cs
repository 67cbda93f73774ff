using System;
using UnityEngine;

// An input script, one command a line, in place of a keyboard and mouse:
// frames N | click TEXT | key NAME | hold NAME[+NAME] N | mouse X Y | type TEXT | send OBJECT METHOD [ARG]
// Mouse positions and printed rects are in screen pixels from the top left.
public class Script
{
	readonly string[] lines;

	public Script(params string[] lines)
	{
		this.lines = lines;
	}

	public void Run()
	{
		foreach (string raw in lines)
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			string[] words = line.Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			Host.print("> " + line);
			switch (words[0])
			{
				case "frames":
					Host.Run(int.Parse(arg));
					break;
				case "click":
					Click(arg);
					break;
				case "key":
					Hold(1, Key(arg));
					break;
				case "hold":
					string[] hold = arg.Split(' ');
					Hold(int.Parse(hold[1]), Array.ConvertAll(hold[0].Split('+'), Key));
					break;
				case "mouse":
					string[] xy = arg.Split(' ');
					Host.MoveMouse(float.Parse(xy[0]), Screen.height - float.Parse(xy[1]));
					Host.Step();
					break;
				case "type":
					Host.TypeText(arg);
					Host.Step();
					break;
				case "send":
					string[] send = arg.Split(' ', 3);
					GameObject target = GameObject.Find(send[0]);
					if (target == null)
						Host.print("send: no object " + send[0]);
					else
						target.SendMessage(send[1], send.Length > 2 ? send[2] : null);
					break;
				default:
					throw new ArgumentException("unknown command: " + line);
			}
		}
	}

	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static void Hold(int frames, params KeyCode[] keys)
	{
		foreach (KeyCode key in keys)
			Host.Press(key);
		Host.Run(frames);
		foreach (KeyCode key in keys)
			Host.Release(key);
		Host.Step();
	}

	// Waits for the next frame that draws the control (by its text, or by the rect of the Element2D
	// with that identifier), moves the mouse onto it for a frame, then presses and releases it there.
	public static void Click(string text)
	{
		for (int i = 0; i < 1000; i++)
		{
			Host.Control control = Find(text);
			if (control != null)
			{
				Host.MoveMouse(control.screen.center.x, Screen.height - control.screen.center.y);
				Host.Step();
				Hold(1, KeyCode.Mouse0);
				return;
			}
			Host.Step();
		}
		Host.print("click: nothing drawn as " + text);
	}

	static Host.Control Find(string text)
	{
		Host.Control found = Host.drawn.FindLast(c => c.text == text);
		if (found != null)
			return found;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Element2D"))
		{
			Element2D e = go.GetComponent<Element2D>();
			if (e != null && e.identifier == text)
				return Host.drawn.FindLast(c => c.rect == e.rect);
		}
		return null;
	}
}
