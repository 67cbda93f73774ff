using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Dialog that saves the design into one of the user's save slots, one slot button per session
// design in order (toggled when the slot holds a design). A logged-out user gets the login button
// instead. It closes once the upload succeeds, or on cancel.
public class SaveSlotsDialog : MonoBehaviour
{
	public CustomizerRobotInterface robotInterface;
	public RobotUploader uploader;
	public OnGUIElement frame;
	public OnGUILabel title;
	public List<OnGUIIconTextButton> slotButtons;
	public LogInOutBtn loginBtn;
	public OnGUIIconTextButton cancelBtn;

	bool visible;
	bool saving;

	public void Activate()
	{
		visible = true;
	}

	void OnGUI()
	{
		if (!visible)
			return;
		frame.Draw();
		title.Draw();

		GUI.enabled = !saving;
		var session = SessionManager.instance;
		if (session.status == SessionManager.Status.LOGGED_OUT)
		{
			loginBtn.Draw();
		}
		else if (session.status == SessionManager.Status.LOGGED_IN_DONE)
		{
			// The save changes the session's designs, so it starts after the loop.
			string chosen = null;
			int i = 0;
			foreach (KeyValuePair<string, Hashtable> design in session.designs)
			{
				if (i == slotButtons.Count)
					break;
				var button = slotButtons[i++];
				button.Toggle(design.Value != null);
				button.Draw();
				if (button.wasClicked)
					chosen = design.Key;
			}
			if (chosen != null)
				StartCoroutine(Save(chosen));
		}

		cancelBtn.Draw();
		if (cancelBtn.wasClicked)
			visible = false;
		GUI.enabled = true;
	}

	IEnumerator Save(string hash)
	{
		saving = true;
		UploadHandle upload;
		robotInterface.SetCurrentHash(hash);
		uploader.ExportDesignToJSON(out upload);
		while (upload.progress < 1f)
			yield return null;
		saving = false;
		if (upload.isValid)
		{
			robotInterface.currentDesignSaved = true;
			visible = false;
		}
	}
}
