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
}
