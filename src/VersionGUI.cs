/*
 * The right-bracket key toggles a yellow version label in the VERSION rectangle. Its very low GUI
 * depth draws it over other GUI.
 */
using UnityEngine;

public class VersionGUI : MonoBehaviour
{
	public string version;
	public GUIStyleAsset guiStyleAsset;

	private bool printVersion;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.RightBracket))
		{
			printVersion = !printVersion;
		}
	}


	void OnGUI()
	{
		if (printVersion)
		{
			Color c = GUI.color;
			Color col = Color.yellow;
			GUI.color = col;
			GUI.depth = -99999;
			GUI.Label(Master2D.Rectangle("VERSION"), version, guiStyleAsset.guiStyle);
			GUI.color = c;
		}
	}
}
