/*
 * Hovers over and picks robot parts with the mouse. Each frame, Update raycasts from the cursor up
 * to 500 units. It takes the SwitchDecal on the hit collider, or the parentSwitch of a
 * MouseSelectable there, and moves the highlight to it. A mouse-down seen in OnGUI while something
 * is highlighted commits that part, deselecting the previous decal and raising BodyPartSelected.
 */
using UnityEngine;

public class MouseSelect : MonoBehaviour 
{
	public ItemInfoFrame infoFrame;
	public PartInfoLibrary partLibrary;

	SwitchDecal current;

	RobotPart selectedPart;
	RobotPart currentPart;

	CustomizerEvents events;

	SwitchDecal previousDecal;

	void Start()
	{
		events = Hierarchy.GetComponentWithTag<CustomizerEvents>();
	}

	void Update()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;

		if( Physics.Raycast(ray, out hit, 500) )
		{
			SwitchDecal sd = hit.collider.GetComponent<SwitchDecal>() ?? null;
			
			if( sd == null )
			{
				MouseSelectable selectable = hit.collider.GetComponent<MouseSelectable>() ?? null;
				if( selectable != null )
					sd = selectable.parentSwitch;
			}
			
			if( sd != null )
			{
				SetSelect(sd);
				
				selectedPart = sd.GetComponent<RobotPart>();
			}
		}
		else
		{
			// Only a complete miss clears the highlight; a hit on a collider without a decal
			// leaves it as it was.
			SetSelect(null);
		}
	}

	void OnGUI()
	{
		if (current != null && Event.current.type == EventType.MouseDown)
		{
			SelectEvent();
		}
	}

	void SetSelect(SwitchDecal sd)
	{
		if(sd != current)
		{
			if(current != null)
			{
				current.HighlightOff();
			}

			if(sd != null)
			{
				sd.HighlightOn();
			}

			current = sd;
		}
	}

	private void ShowInfo()
	{
		PartInfo info = partLibrary.GetPartInfo (selectedPart.partType, selectedPart.setType);
		if (info != null) {
			infoFrame.ShowInfo(info, this);
		}
	}

	private void HideInfo()
	{
		if (infoFrame.visible) {
			infoFrame.HideInfo (this);
		}
	}

	void SelectEvent()
	{
		// Clicking the already chosen part again does nothing.
		if(selectedPart != currentPart)
		{
			if(previousDecal != null)
				previousDecal.Deselect();

			current.SetAsSelected();

			previousDecal = current;

            currentPart = selectedPart;

			events.BodyPartSelected(currentPart.partType);
        }
    }

	/// <summary>
	/// Lets other code register the decal that the next selection will deselect.
	/// </summary>
	public void SetPrevious(SwitchDecal switchDecal)
	{
		previousDecal = switchDecal;
	}
}
