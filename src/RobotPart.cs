/*
 * Marker recording the body slot and set a spawned part came from.
 */
using UnityEngine;

public class RobotPart : MonoBehaviour
{
	public RobotPartHandle.PartType partType;
	public RobotComposer.SetType setType;
}
