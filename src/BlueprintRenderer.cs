/*
 * Switches the robot between the player's look and a blueprint look by writing whole shader
 * presets into its shader settings. It also sets the camera background to transparent white for
 * the blueprint or opaque black for the player's look. EnableBlueprint can first save the current
 * settings into playerShaderCopy, and DisableBlueprint restores from that copy. The save must
 * happen before any blueprint values are written. blueOn records which look was applied last.
 */
using UnityEngine;

public class BlueprintRenderer : MonoBehaviour {
	public CustomizerRobotInterface robotInterface;
	public Camera cam;

	public RobotShaderPreset blueprintShaderPreset;
	public RobotShaderPreset playerShaderCopy;
	
	public bool blueOn;
	
	/// <summary>
	/// Pass true only while the player's look is showing: a snapshot taken while the blueprint is
	/// on would store blueprint values, and DisableBlueprint would then restore those.
	/// </summary>
	public void EnableBlueprint(bool saveCurrent){
		if (saveCurrent) {
			CopyShaderSettings();
		}
		
		SetShaderSettings(blueprintShaderPreset);
	
		Color c = Color.white;
		c.a = 0;
		cam.backgroundColor = c;
		
		blueOn = true;
	}
	
	public void DisableBlueprint(){
		SetShaderSettings(playerShaderCopy);
		
		cam.backgroundColor = Color.black;
		blueOn = false;
	}
	
	private void CopyShaderSettings(){
		// This method copies the same eleven fields that SetShaderSettings writes, so a field
		// added to one method must also be added to the other, or it will not survive a blueprint
		// round trip.
		playerShaderCopy.primary = robotInterface.handle.shaderSettings.primary;
		playerShaderCopy.secondary = robotInterface.handle.shaderSettings.secondary;
		playerShaderCopy.decal = robotInterface.handle.shaderSettings.decal;
		playerShaderCopy.specular1 = robotInterface.handle.shaderSettings.specular1;
		playerShaderCopy.reflectionColor = robotInterface.handle.shaderSettings.reflectionColor;
		playerShaderCopy.rim = robotInterface.handle.shaderSettings.rim;
		
		playerShaderCopy.shininess1 = robotInterface.handle.shaderSettings.shininess1;
		playerShaderCopy.shininess2 = robotInterface.handle.shaderSettings.shininess2;
		playerShaderCopy.rimPow = robotInterface.handle.shaderSettings.rimPow;
		playerShaderCopy.specular2HueShift = robotInterface.handle.shaderSettings.specular2HueShift;
		playerShaderCopy.autoGenerate = robotInterface.handle.shaderSettings.autoGenerate;
	}
	
	private void SetShaderSettings(RobotShaderPreset source){
		robotInterface.handle.shaderSettings.primary = source.primary;
		robotInterface.handle.shaderSettings.secondary = source.secondary;
		robotInterface.handle.shaderSettings.decal = source.decal;
		robotInterface.handle.shaderSettings.specular1 = source.specular1;
		robotInterface.handle.shaderSettings.reflectionColor = source.reflectionColor;
		robotInterface.handle.shaderSettings.rim = source.rim;
		
		robotInterface.handle.shaderSettings.shininess1 = source.shininess1;
		robotInterface.handle.shaderSettings.shininess2 = source.shininess2;
		robotInterface.handle.shaderSettings.rimPow = source.rimPow;
		robotInterface.handle.shaderSettings.specular2HueShift = source.specular2HueShift;
		robotInterface.handle.shaderSettings.autoGenerate = source.autoGenerate;
	}
}
