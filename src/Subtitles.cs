/*
 * Loads subtitle blocks once through a web provider, then plays a named sequence. A coroutine
 * waits for each block's start time, makes it current for its duration and then clears it, while
 * OnGUI draws the current block's translated text with a shadow.
 */
using System;
using System.Collections;
using UnityEngine;

public class Subtitles : Initializer
{
	public int offset;
	public GUIStyleAsset textStyle;
	public int height = 60;

	private int zDepth = -901;


	private WebSubtitleProvider provider;
	private Rect? location;
	private SubBlock currentBlock;

	private bool initialized;
	private string currentSheet;

	public bool showing
	{
		get;
		private set;
	}

	public override bool finished
	{
		get { return initialized; }
	}

	public override IEnumerator Initialize()
	{
		provider = new WebSubtitleProvider();
		yield return provider.Load();

		initialized = true;
	}

	public Coroutine ShowSubtitles(string name)
	{
		return ShowSubtitles(name, "game");
	}

	public Coroutine ShowSubtitles(string name, string sheet)
	{
		if (!initialized)
		{
			throw new InvalidOperationException("We're still loading the subtitles, so we aren't able to show them yet.");
		}

		if (showing)
		{
			// Stops every coroutine on this component, ending the sequence already playing before
			// the new one starts.
			StopAllCoroutines();
			currentBlock = null;
		}

		currentSheet = sheet;

		SubBlock[] subs = provider.GetSubtitles(name);
		return StartCoroutine(DoSubtitles(subs));
	}


	IEnumerator DoSubtitles(SubBlock[] subs)
	{
		showing = true;
		Timer t = new Timer(0, true);
		// Blocks are shown in array order; a block whose startTime has already passed is shown
		// right after the previous block ends.
		foreach (SubBlock sub in subs)
		{
			while (sub.startTime > t.time)
			{
				yield return null;
			}

			currentBlock = sub;

			Timer wait = new Timer(sub.duration, true);
			while ((bool)wait)
			{
				yield return null;
			}

			currentBlock = null;
		}

		showing = false;
	}

	private void OnGUI()
	{
		if (currentBlock == null)
		{
			return;
		}

		GUI.depth = zDepth;

		Rect location = Master2D.Rectangle("SUBTITLES");

		// draw black text first
		GUI.contentColor = Color.black;
		GUI.Label(location, Localization.TranslateSheet(currentSheet, currentBlock.text), textStyle.guiStyle);

		// Black is drawn first, then white shifted 2 pixels up and left, so the black copy shows
		// as a shadow.
		location.x -= 2;
		location.y -= 2;

		// then draw white text, slightly offset
		GUI.contentColor = Color.white;
		GUI.Label(location, Localization.TranslateSheet(currentSheet, currentBlock.text), textStyle.guiStyle);
	}
}
