/*
 * Shows the parts available for the selected body part type as a grid, and swaps the robot's part
 * when a fully downloaded item is clicked. A bodyPartSelected event restarts UpdateGrid.
 * UpdateGrid fades the grid out, refills it from partLibrary and highlights the part already
 * mounted on that bone. DrawItem draws each cell by its download progress and drives the hover
 * info frame. WaitForPart swaps the part, waits until it is valid and then raises BodyPartChanged
 * so the decal and effect managers can reapply their choices.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BodyPartsGrid : OnGUIGrid
{
	public PartInfoLibrary partLibrary;
	public BundleLoader bundleLoader;
	public CustomizerRobotInterface robotInterface;
	public GUIStyleAsset progressStyle;
	public ItemInfoFrame infoFrame;
	public MouseSelect mouseSelect;

	public RobotPartHandle.PartType currentType;
	public PartInfo currentPart { get { return currentItem as PartInfo; } }
	CustomizerEvents events;
	float showTime;
	/// <summary>
	/// int.MaxValue means no cell is hovered, so the first hovered cell always counts as new.
	/// </summary>
	int hoverX = int.MaxValue;
	int hoverY = int.MaxValue;
	float hideTime;

	void Start()
	{
		InitGrid ();
		events = Hierarchy.GetComponentWithTag<CustomizerEvents>( "CustomizerEvents");
		events.bodyPartSelected.Subscribe( OnRobotPartSelected );
		activeX = int.MaxValue;
		activeY = int.MaxValue;
		currentType = RobotPartHandle.PartType.head;
	}

	public void Init()
	{
		OnRobotPartSelected(RobotPartHandle.PartType.head);
	}

	void OnRobotPartSelected(RobotPartHandle.PartType type)
	{
		// Stopping by name cancels an update still in progress, so a quick second selection
		// doesn't fill the grid twice.
		StopCoroutine("UpdateGrid");
		StartCoroutine("UpdateGrid", type);
	}

	IEnumerator UpdateGrid(RobotPartHandle.PartType type)
	{
		//fade out
		yield return FadeAlpha(0.0f, 0.5f, EasingType.easeIn);

		//clear grid
		items.Clear();

		//request parts
		partLibrary.StartLoadingParts(type);

		//get part infos
		List<PartInfo> parts = partLibrary.GetParts(type);

		foreach(PartInfo part in parts)
		{
			items.Add(part);

			//if this item is the currently wielded part, highlight it
			Transform bodyPart = robotInterface.handle.boneConnections.bones[type];
			RobotPart[] childrenParts = bodyPart.GetComponentsInChildren<RobotPart>();
			// A part counts as worn when a RobotPart under that bone has the same set and part
			// type; the item just added sits at items.Count - 1.
			foreach(RobotPart child in childrenParts)
			{
				if(child.setType == part.setType && child.partType == type)
				{
					HighlightItem(items.Count - 1);
				}
			}
		}

		SetGridSettings();
		// currentType changes only after the fill; DrawItem and selection build bundle names from
		// it.
		currentType = type;
		_currentItem = null;
		activeX = 0;
		activeY = 0;

		yield return new WaitForSeconds(0.25f);

		//fade in
		FadeAlpha(1.0f, 0.5f, EasingType.easeOut);
	}

	public override void DrawItem(string element, int x, int y, int i)
	{
		PartInfo part = items[i] as PartInfo;


		float progress = bundleLoader.GetProgress(RobotComposer.GetPartName(part.setType, currentType));

		Rect rect = Master2D.Rectangle(element, x, y);
		//draw progress
		if(progress > 0.0f && progress < 1.0f)
		{
			// While downloading, the icon is drawn at 0.35 alpha with the progress over it as a
			// whole percentage, so 0.42 shows as about 42 %; GUI.color is restored before the
			// label.
			Color c = GUI.color;
			Color origc = c;
			c.a = 0.35f;
			GUI.color = c;
			base.DrawItem(element, x, y, i);
			GUI.color = origc;
			ButtonUtils.Label(rect, progress.ToString("p0"), progressStyle.guiStyle, scale, alpha, rotation);
		} else if(progress == 1.0f)
		{
			// A finished download is drawn normally; a progress of exactly 0 draws no icon.
			base.DrawItem(element, x, y, i);
		}
		//info
		if(rect.Contains(TextUtils.guiMousePos))
		{
			// Hovering the same cell for infoFrame.appearAfter seconds shows the frame; resetting
			// showTime repeats ShowInfo every appearAfter seconds while the mouse stays.
			if(hoverX != x || hoverY != y) //new item is hovered
			{
				hoverX = x;
				hoverY = y;
				showTime = Time.time;
			} else if(Time.time - showTime >= infoFrame.appearAfter)
			{
				//show
				showTime = Time.time;
				infoFrame.ShowInfo(part, this);
			}
		}
		// Leaving the whole items grid clears the hover and hides the frame at most once per
		// second, timed by hideTime.
		if(!Master2D.Rectangle("CONSTRUCT_ITEMSGRID").Contains(TextUtils.guiMousePos))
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

	/// <summary>
	/// Returns the SwitchDecal of the first RobotPart of this type under the bone, or null when
	/// there is none.
	/// </summary>
	SwitchDecal GetSwitchDecal(RobotPartHandle.PartType type)
	{
		Transform bodyPart = robotInterface.handle.boneConnections.bones[type];
		RobotPart[] childrenParts = bodyPart.GetComponentsInChildren<RobotPart>();
		foreach(RobotPart child in childrenParts)
		{
			if(child.partType == type)
			{
				return child.GetComponent<SwitchDecal>();
			}
		}
		return null;
	}

	public override void OnGridItemSelect (int x, int y, int page)
	{
		//select part, change to it
		int index = (y * gridColumns) + x + page * (gridColumns * gridRows);
		// The flat index adds the earlier pages: with 4 columns, 3 rows, page 1, x 2 and y 1, it
		// is 1*4 + 2 + 1*12 = 18.
		PartInfo part = items[index] as PartInfo;

		float progress = bundleLoader.GetProgress(RobotComposer.GetPartName(part.setType, currentType));
		
		if(progress == 1.0f)
		{
			base.OnGridItemSelect(x, y, page);
			StartCoroutine("WaitForPart", index);
		}
		//swap the part!
	}

	IEnumerator WaitForPart(int i)
	{
		//hide selection
		SwitchDecal decal = GetSwitchDecal(currentType);
		if(decal != null)
			decal.Deselect();

		PartInfo part = currentItem as PartInfo;
		robotInterface.currentDesignSaved = false;
		RobotPartHandle partHandle;
		// SwapPart gives back a handle through out; the loop polls it once per frame until
		// isValid.
		robotInterface.handle.SwapPart(part.setType, currentType, out partHandle);
		while(!partHandle.isValid)
		{
			yield return null;
		}

		//wait till the new part loads
		yield return new WaitForSeconds(0.25f);
		decal = GetSwitchDecal(currentType);
		if(decal != null)
			decal.SetAsSelected();
		mouseSelect.SetPrevious(decal);
		yield return new WaitForSeconds(0.15f);
		// Raised last, after the new part's decal is selected, so listeners that reapply decals
		// and effects find the new part.
		events.BodyPartChanged();
	}
}
