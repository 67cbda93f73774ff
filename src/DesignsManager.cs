using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// Lists the logged-in user's save slots as icon buttons in the cells of the table element
// gridElement. Picking a slot or a new design hands it to the robot interface and raises
// designReadyToLoad.
public class DesignsManager : MonoBehaviour
{
	public CustomizerRobotInterface robotInterface;
	public string gridElement;
	public GUIStyleAsset slotStyle;
	public Texture2D emptySlotIcon;

	public EventInfo designReadyToLoad = new EventInfo();

	List<DesignItem> designs = new List<DesignItem>();
	bool read;

	// Draw calls this again when the session finishes loading or logs out.
	public void Init()
	{
		ClearDesigns();
		var session = SessionManager.instance;
		if (session.status != SessionManager.Status.LOGGED_IN_DONE)
			return;
		foreach (KeyValuePair<string, Hashtable> design in session.designs)
		{
			var item = new DesignItem();
			item.hash = design.Key;
			item.data = design.Value;
			if (design.Value != null)
			{
				item.icon = new Texture2D(64, 64);
				item.icon.LoadImage(Convert.FromBase64String((string)design.Value["icon"]));
			}
			designs.Add(item);
		}
		read = true;
	}

	public void ClearDesigns()
	{
		foreach (DesignItem design in designs)
			Destroy(design.icon);
		designs.Clear();
		read = false;
	}

	public void NewDesign()
	{
		robotInterface.LoadDefault();
		designReadyToLoad.Invoke();
	}

	public void Draw()
	{
		var status = SessionManager.instance.status;
		if (read != (status == SessionManager.Status.LOGGED_IN_DONE))
			Init();
		if (status == SessionManager.Status.LOGGED_IN_LOADING)
			GUI.Label(Master2D.Rectangle(gridElement), Localization.Translate("main_loading"), slotStyle.guiStyle);

		int columns = Master2D.GetColumnCount(gridElement);
		int count = Mathf.Min(designs.Count, columns * Master2D.GetRowCount(gridElement));
		for (int i = 0; i < count; i++)
		{
			var design = designs[i];
			if (GUI.Button(Master2D.Rectangle(gridElement, i % columns, i / columns), design.icon ?? emptySlotIcon, slotStyle.guiStyle))
			{
				// Listeners may clear the designs, so nothing here runs after the event.
				robotInterface.LoadUserDesign(design);
				designReadyToLoad.Invoke();
				return;
			}
		}
	}
}
