/*
 * Grid of visual effects that works like the decals grid. DoUpdateGrid fades out, replaces the
 * items and fades back in. A click only stores its cell and raises EffectSelected. EffectsManager
 * calls ConfirmSelect when the part can take the effect, so a refused click leaves currentEffect
 * unchanged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EffectItem : GridItem
{
	/// <summary>
	/// Index passed to SwitchDecal.DoChangeEffect when this item is applied.
	/// </summary>
	public int effectNum;
}

public class EffectsGrid : OnGUIGrid
{
	public ItemInfoFrame infoFrame;

	public bool busy;
	public GUIStyleAsset loadingLabelStyle;

	int selX;
	int selY;
	int selP;
	CustomizerEvents events;
	float showTime;
	int hoverX = int.MaxValue;
	int hoverY = int.MaxValue;
	float hideTime;

   	public EffectItem currentEffect { get { return _currentItem as EffectItem; } }

    void Start()
    {
		events = Hierarchy.GetComponentWithTag<CustomizerEvents>();
		InitGrid();
		_currentItem = null;
    }

	public void UpdateGrid(List<EffectItem> effects)
	{
		// Restarting by name cancels a fill in progress, so the last list given wins.
		StopCoroutine("DoUpdateGrid");
		StartCoroutine("DoUpdateGrid", effects);
	}

	IEnumerator DoUpdateGrid(List<EffectItem> effects)
	{
		//fade out
		yield return FadeAlpha(0.0f, 0.5f, EasingType.easeIn);

		items.Clear();
		foreach(EffectItem fx in effects)
		{
			items.Add(fx);
		}

		SetGridSettings();

		//fade in
		FadeAlpha(1.0f, 0.5f, EasingType.easeOut);
	}

	public override void DrawItem(string element, int x, int y, int i)
	{
		base.DrawItem(element, x, y, i);
		GridItem item = items[i];
		if(Master2D.Rectangle(element, x, y).Contains(TextUtils.guiMousePos))
		{
			if(hoverX != x || hoverY != y) //new item is hovered
			{
				hoverX = x;
				hoverY = y;
				showTime = Time.time;
			} else if(Time.time - showTime >= infoFrame.appearAfter)
			{
				//show
				showTime = Time.time;
				infoFrame.ShowInfo(item, this);
			}
		}

		// Leaving the whole effects grid clears the hover state and hides the frame at most once
		// per second.
		if(!Master2D.Rectangle("CONSTRUCT_EFFECTSGRID").Contains(TextUtils.guiMousePos))
		{
			hoverX = int.MaxValue;
			hoverY = int.MaxValue;
			if(Time.time - hideTime >= 1.0f && infoFrame.visible)
			{
				infoFrame.HideInfo(this);
				hideTime = Time.time;
			}

		}
	}

	public override void OnGridItemSelect(int x, int y, int page)
	{
		this.selX = x;
		this.selY = y;
		this.selP = page;

		events.EffectSelected();
	}

	public void ConfirmSelect()
	{
		base.OnGridItemSelect(this.selX, this.selY, this.selP);
	}
}
