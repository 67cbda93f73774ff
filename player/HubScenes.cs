using UnityEngine;
using static Build;

public static partial class GameScenes
{
	static void FillHub()
	{
		Host.AddScene("Shatterdome", Shatterdome);
	}

	static void MenuHubComponents()
	{
	}

	static void Shatterdome()
	{
	}

	// What the way in from the simulator room's portal needs in a mission scene.
	static void MissionEntry()
	{
	}
}
