using UnityEngine;
using static Build;

// The robot designer's scenes.
public static class DesignerScenes
{
	public static void Fill()
	{
	}
}
