using UnityEngine;

// Asks before quitting with unsaved changes: save opens the save dialog, quit leaves without
// saving, cancel stays.
public class SaveOnQuit : MonoBehaviour
{
	public CustomizerIntefaceSwitch customizer;
	public SaveSlotsDialog saveDialog;
	public OnGUIElement frame;
	public OnGUILabel question;
	public OnGUIIconTextButton saveBtn;
	public OnGUIIconTextButton quitBtn;
	public OnGUIIconTextButton cancelBtn;

	bool visible;

	public void Activate()
	{
		visible = true;
	}

	void OnGUI()
	{
		if (!visible)
			return;
		frame.Draw();
		question.Draw();
		saveBtn.Draw();
		quitBtn.Draw();
		cancelBtn.Draw();

		if (saveBtn.wasClicked)
			saveDialog.Activate();
		else if (quitBtn.wasClicked)
			customizer.JustQuit();
		visible = !(saveBtn.wasClicked || quitBtn.wasClicked || cancelBtn.wasClicked);
	}
}
