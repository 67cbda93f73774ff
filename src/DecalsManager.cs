using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the decals grid in step with the selected body part and applies the chosen decal to that
/// part.
/// </summary>
public class DecalsManager : MonoBehaviour
{
	public DecalsLibrary decalsLib;
	public DecalsGrid decalsGrid;
	public CustomizerRobotInterface robotInterface;

	public OnGUILabel loadingLabel;

	RobotPartHandle.PartType prevType;
	RobotPartHandle.PartType currentType;
	CustomizerEvents events;

	void Start()
	{
		events = Hierarchy.GetComponentWithTag<CustomizerEvents>();
		events.bodyPartChanged.Subscribe(OnBodyPartChanged);
		events.bodyPartSelected.Subscribe(OnBodyPartSelected);
		events.decalSelected.Subscribe(OnDecalSelected);
		currentType = RobotPartHandle.PartType.head;
		prevType = RobotPartHandle.PartType.head;
	}

	public void Init()
	{
		//grid frame wont show at first, but once the player selects body part tab, decals grid will be updated and frame will render
		if(decalsGrid.itemsCount == 0)
		{
			decalsGrid.UpdateGrid(decalsLib.GetDecals(RobotPartHandle.PartType.head));
			decalsGrid.HighlightItem(0);
		} else 
		{
			decalsGrid.FadeAlpha(1.0f, 0.5f, EasingType.easeOut);
		}
	}

	/// <summary>
	/// Returns the SwitchDecal of the first child part of this type under the bone, or null when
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

	void OnBodyPartSelected(RobotPartHandle.PartType type)
	{
		currentType = type;
		//update grid
		decalsGrid.UpdateGrid(decalsLib.GetDecals(type));
		//highlight item that is equipped on the selected robot part
		SwitchDecal decal = GetSwitchDecal(type);
		if(decal != null)
		{
			decalsGrid.HighlightItem(decal.currentDecal);
		}
	}

	void OnDecalSelected()
	{
		SwitchDecal decal = GetSwitchDecal(currentType);
		// A change is ignored while the part is still busy with an earlier one.
		if(decal != null && !decal.waiting)
		{
			robotInterface.currentDesignSaved = false;
			decalsGrid.ConfirmSelect();
			decal.DoChangeDecal(decalsGrid.currentDecal.decalNum);
		}
		// Remembers which part got the decal, so OnBodyPartChanged re-applies it only to that same
		// part.
		prevType = currentType;
	}

	void OnBodyPartChanged()
	{
		// After a part swap the new part may carry a different decal, so the grid's decal is put
		// back on it.
		if(currentType == prevType && decalsGrid.currentDecal != null) //if this part was just swapped its time to change the decal
		{
			SwitchDecal decal = GetSwitchDecal(currentType);
			if(decal != null && decal.currentDecal != decalsGrid.currentDecal.decalNum) //if this decal isnt the prev one
			{
				//we need to equip mine
				decal.DoChangeDecal(decalsGrid.currentDecal.decalNum);
			}
		}
	}

	IEnumerator ShowLoading(SwitchDecal decal)
	{
		decalsGrid.busy = true;
		yield return loadingLabel.FadeAlpha(1.0f, 0.25f, EasingType.none);
		//wait for it
		while(decal.waiting)
		{
			yield return null;
		}
		yield return loadingLabel.FadeAlpha(0.0f, 0.25f, EasingType.none);
		decalsGrid.busy = false;
	}

	void OnGUI()
	{
		if(decalsGrid.busy)
		{
			loadingLabel.Draw();
		}
	}
}
