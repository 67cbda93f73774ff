using UnityEngine;
using static Build;

// The fight: the level's navigation, the managers the AI needs, the kaiju, and the robot's combat parts.
public static partial class GameScenes
{
	static void Arena()
	{
	}

	// Called by the robot rig's builder: the components the player's robot fights with.
	static void RobotCombat(GameObject rig)
	{
	}
}
