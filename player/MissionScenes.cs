using UnityEngine;
using static Build;

// Mission 1: the way in from the simulator room's portal, the fight's arena, and the mission around it.
public static partial class GameScenes
{
	static void Mission1()
	{
		MissionEntry();
		Arena();
		MissionPhases();
	}

	static void MissionPhases()
	{
	}
}
