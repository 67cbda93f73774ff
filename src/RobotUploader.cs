/*
 * Serialises the robot being customised to JSON and saves it under the current design's hash. It
 * takes a 64x64 icon framed by the camera preset for the head's set and writes the primary,
 * secondary and decal colours. It then lists every RobotPart under the shader settings with a
 * bundle name and its decal and effect indices, in the shape ComposeFromJSON and SetFromJSON read
 * back.
 */
using UnityEngine;
using System;

public class RobotUploader : MonoBehaviour
{
	public CustomizerRobotInterface robot;
	public ScreenshotTaker screenshotTaker;

	public RobotIconPresets camPresets;
	
	public void ExportDesignToJSON(out UploadHandle handle)
	{
		RobotShaderSettings settings = robot.handle.shaderSettings;
		RobotPart[] robotParts = settings.transform.GetComponentsInChildren<RobotPart>();

		System.Text.StringBuilder s = new System.Text.StringBuilder();
		string level = robot.currentDesign.hash;

		s.Append("{\n");
		// Stays cherno when no head part is found.
		RobotComposer.SetType headType = RobotComposer.SetType.cherno;
		foreach(RobotPart part in robotParts)
		{
			if(part.partType == RobotPartHandle.PartType.head)
			{
				headType = part.setType;
				break;
			}
		}

		RobotIconPreset preset = camPresets.presets.Find((a) => a.setType == headType);
		screenshotTaker.PositionCamera(preset);
		Texture2D tex = screenshotTaker.GetScreenshot(64, 64);
		screenshotTaker.ResetCamera();
		byte[] bytes = tex.EncodeToPNG();
		// The PNG bytes are stored as Base64 text, and the texture is destroyed right after
		// encoding.
		string data = Convert.ToBase64String(bytes);
		GameObject.Destroy(tex);
		s.Append("\n  \"icon\": \"" + data + "\",");

		// Only these three colours are written, so reflect, rim and specular keep their current
		// values when the design is loaded again.
		s.Append("\n  \"material\":\n{\n");
		Color primary = settings.primary;
		Color secondary = settings.secondary;
		Color decal = settings.decal;
		s.Append("\t\"primary\": \"" + Imaging.ToColorBytes(primary) + "\",");
		s.Append("\n\t\"secondary\": \"" + Imaging.ToColorBytes(secondary) + "\",");
		s.Append("\n\t\"decal\": \"" + Imaging.ToColorBytes(decal) + "\"");
		s.Append(" \n},");

		s.Append("\n \"parts\":\n{\n");
		for(int i = 0; i < robotParts.Length; i++)
		{
			RobotPart robotPart = robotParts[i];
			string fileCategory = AssignCategory(robotPart.partType);
			// Rebuilds the name GetPartName would give; for example, a sword_game left hand
			// becomes "scene_sword_game_lowerArms". Because SetType names equal the set name
			// constants, ComposeFromJSON finds the same set again.
			s.Append("\n\t\"" + robotPart.partType.ToString() + "\": { \"file\":\"scene_" + robotPart.setType.ToString() + "_" + fileCategory + "\", ");

			SwitchDecal switchDecal = robotPart.GetComponent<SwitchDecal>();
			// Each part object is expected to carry a SwitchDecal, and its indices are written as
			// quoted strings.
			int decalVal = switchDecal.currentDecal;
			int effectVal = switchDecal.currentEffect;
			s.Append(" \"decals\": {");
			s.Append("\t\"decal\": \"" + decalVal + "\",");
			s.Append("\t\"effect\": \"" + effectVal + "\"}}");

			// Adds a separator only between entries, none after the last.
			if(i < robotParts.Length - 1)
				s.Append(",");
		}
		s.Append("\n\t }  \n}  ");

		SessionManager.instance.SaveDesign(level, s.ToString(), out handle);
	}

	private string AssignCategory(RobotPartHandle.PartType type)
	{
		string fileCategory = null;
		switch(type)
		{
		case RobotPartHandle.PartType.head: fileCategory = "head"; break;
		case RobotPartHandle.PartType.chest: fileCategory = "chest"; break;
		case RobotPartHandle.PartType.footLeft: fileCategory = "lowerLegs"; break;
		case RobotPartHandle.PartType.footRight: fileCategory = "lowerLegs"; break;
		case RobotPartHandle.PartType.lowerLegLeft: fileCategory = "lowerLegs"; break;
		case RobotPartHandle.PartType.lowerLegRight: fileCategory = "lowerLegs"; break;
		case RobotPartHandle.PartType.handLeft:	 fileCategory = "lowerArms"; break;
		case RobotPartHandle.PartType.handRight: fileCategory = "lowerArms"; break;
		case RobotPartHandle.PartType.lowerArmLeft: fileCategory = "lowerArms"; break;
		case RobotPartHandle.PartType.lowerArmRight: fileCategory = "lowerArms"; break;
		case RobotPartHandle.PartType.upperLegLeft: fileCategory = "upperLegs"; break;
		case RobotPartHandle.PartType.upperLegRight: fileCategory = "upperLegs"; break;
		case RobotPartHandle.PartType.upperArmLeft: fileCategory = "upperArms"; break;
		case RobotPartHandle.PartType.upperArmRight: fileCategory = "upperArms"; break;
		}
		return fileCategory;
	}
}
