/*
 * Turns a cheat key string into static flags that other code can read. ActivateCheat sets
 * usedCheat for any key, even an unknown one. The mission-unlocking keys also record all five
 * missions as finished through DoorUnlocks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> Maps cheat keys to real effects. </summary>
public static class Cheats
{
	public static bool allMissionsUnlocked = false;
	public static bool lessDamage;
	public static bool hardcoreMode;
	public static bool godMode;

	/// <summary>
	/// Set by every call to ActivateCheat and never cleared in this class.
	/// </summary>
	public static bool usedCheat;

	private static Dictionary<string, int> rn;

	public static void ActivateCheat( string key )
	{
		usedCheat = true;
		
		switch (key)
		{
			case "UnlockAllMissions":
				allMissionsUnlocked = true;
				
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission1 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission2 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission3 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission4 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission5 );
				break;
			case "LessDamage":
				lessDamage = true;
				break;
			case "HardcoreMode":
				hardcoreMode = true;
				break;
			// GodMode unlocks the same five missions as UnlockAllMissions but leaves
			// allMissionsUnlocked unset.
			case "GodMode":
				godMode = true;
				
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission1 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission2 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission3 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission4 );
				DoorUnlocks.SetMissionFinished( Missions.MissionType.Mission5 );
				break;
		}
	}	
}
