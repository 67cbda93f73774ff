/*
 * Keeps the effects grid in step with the robot by listening to the effectSelected,
 * bodyPartSelected and bodyPartChanged events. Selecting a body part highlights the effect that
 * part wears. Choosing an effect confirms the grid selection and applies it through the part's
 * SwitchDecal. When BodyPartsGrid later swaps a part of the same type, OnBodyPartChanged reapplies
 * the chosen effect to the new part.
 */
using UnityEngine;
using System.Collections;

public class EffectsManager : MonoBehaviour
{
	public EffectsLibrary effectsLib;
	public EffectsGrid effectsGrid;
	public CustomizerRobotInterface robotInterface;
	public OnGUILabel loadingLabel;

	/// <summary>
	/// Part type that last received an effect; it is compared with currentType after a swap.
	/// </summary>
	RobotPartHandle.PartType prevType;
	RobotPartHandle.PartType currentType;
	CustomizerEvents events;

	void Start()
	{
		events = Hierarchy.GetComponentWithTag<CustomizerEvents>();
		events.effectSelected.Subscribe(OnEffectSelected);
		events.bodyPartChanged.Subscribe(OnBodyPartChanged);
		events.bodyPartSelected.Subscribe(OnBodyPartSelected);
		currentType = RobotPartHandle.PartType.head;
		prevType = RobotPartHandle.PartType.head;
	}

	public void Init()
	{
		// The grid is filled only once, with the whole effect list for every part type; later
		// calls just fade it back in.
		if(effectsGrid.itemsCount == 0)
		{
			effectsGrid.UpdateGrid(effectsLib.effects);
			effectsGrid.HighlightItem(0);
		} else 
		{
			effectsGrid.FadeAlpha(1.0f, 0.5f, EasingType.easeOut);
		}
	}

	void OnBodyPartSelected(RobotPartHandle.PartType type)
	{
		currentType = type;
		//highlight item that is equipped on the selected robot part
		SwitchDecal decal = GetSwitchDecal(type);
		// The effects list stays the same for every part; only the highlight follows the part's
		// current effect.
		if(decal != null)
		{
			effectsGrid.HighlightItem(decal.currentEffect);
		}
	}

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

	void OnEffectSelected()
	{
		// Nothing happens until the robot is instantiated, and prevType is updated only then.
		if(robotInterface.handle.isInstantiated)
		{

		SwitchDecal decal = GetSwitchDecal(currentType);
		// While a change is pending (waiting), the click is refused and the grid's current item
		// stays as it was.
		if(decal != null && !decal.waiting)
		{
			robotInterface.currentDesignSaved = false;
			effectsGrid.ConfirmSelect();
			decal.DoChangeEffect(effectsGrid.currentEffect.effectNum);
		}
		prevType = currentType;
		}
	}

	void OnBodyPartChanged()
	{
		// Only a swap of the part type that last got an effect reapplies it, and only when the new
		// part wears a different effect.
		if(currentType == prevType && effectsGrid.currentEffect != null) //if this part was just swapped its time to change the decal
		{
			SwitchDecal decal = GetSwitchDecal(currentType);
			if(decal != null && decal.currentEffect != effectsGrid.currentEffect.effectNum) //if this decal isnt the prev one
			{
				//we need to equip mine
				decal.DoChangeEffect(effectsGrid.currentEffect.effectNum);
			}
		}
	}

	IEnumerator ShowLoading(SwitchDecal decal)
	{
		// While busy is true, OnGUI draws the loading label; it stays set until the decal stops
		// waiting, with 0.25 s fades on either side.
		effectsGrid.busy = true;
		yield return loadingLabel.FadeAlpha(1.0f, 0.25f, EasingType.none);
		//wait for it
		while(decal.waiting)
		{
			loadingLabel.Draw();
			yield return null;
		}
		yield return loadingLabel.FadeAlpha(0.0f, 0.25f, EasingType.none);
		effectsGrid.busy = false;
	}

	void OnGUI()
	{
		if(effectsGrid.busy)
		{
			loadingLabel.Draw();
		}
	}
}
