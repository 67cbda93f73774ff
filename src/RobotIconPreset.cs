// Camera placement for the design icon of a robot whose head is from setType.
[System.Serializable]
public class RobotIconPreset : CameraPreset
{
	public RobotComposer.SetType setType;
}
