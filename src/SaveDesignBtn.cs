/*
 * Button that opens the save slots dialog when clicked.
 */
using UnityEngine;

public class SaveDesignBtn : OnGUIIconTextButton
{
	public SaveSlotsDialog saveDialog;

	protected override void Click()
	{
		saveDialog.Activate();
	}
}
