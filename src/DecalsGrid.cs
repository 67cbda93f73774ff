/*
 * Grid of decals for the current body part, with a two-step selection. DoUpdateGrid fades out,
 * replaces the items with the given list and fades back in. A click only stores its cell and
 * raises DecalSelected. DecalsManager then calls ConfirmSelect, which applies the base selection,
 * only when the part's decal can change. Hovering a cell long enough shows the info frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DecalItem : GridItem
{
	/// <summary>
	/// Index passed to SwitchDecal.DoChangeDecal when this item is applied.
	/// </summary>
	public int decalNum;
}

public class DecalsGrid : OnGUIGrid
{
	public ItemInfoFrame infoFrame;

	/// <summary>
	/// Set by the decals manager while a decal change is pending; while it is true, the loading
	/// label is drawn.
	/// </summary>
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

   public DecalItem currentDecal { get { return _currentItem as DecalItem; } }

    void Start()
    {
		events = Hierarchy.GetComponentWithTag<CustomizerEvents>();
		InitGrid();
		_currentItem = null;
    }

	public void UpdateGrid(List<DecalItem> decals)
	{
		StopCoroutine("DoUpdateGrid");
		StartCoroutine("DoUpdateGrid", decals);
	}

	IEnumerator DoUpdateGrid(List<DecalItem> decals)
	{
		//fade out
		yield return FadeAlpha(0.0f, 0.5f, EasingType.easeIn);

		items.Clear();
		foreach(DecalItem decal in decals)
		{
			items.Add(decal);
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

		// Leaving the whole decals grid clears the hover state and hides the frame at most once
		// per second.
		if(!Master2D.Rectangle("CONSTRUCT_DECALSGRID").Contains(TextUtils.guiMousePos))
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

		events.DecalSelected();
	}

	public void ConfirmSelect()
	{
		base.OnGridItemSelect(this.selX, this.selY, this.selP);
	}
}
