/*
 * Tracks finished missions in a static dictionary and derives door access from it. Missions 1 and
 * 5 are always open, and missions 2 to 4 each open once the mission before them is finished.
 * ToSaveData writes the finished missions as a bracketed comma list under the key unlocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoorUnlocks {
	public static Dictionary<Missions.MissionType, bool> finishedMissions = new Dictionary<Missions.MissionType, bool>() {
		{Missions.MissionType.Mission1, false},
		{Missions.MissionType.Mission2, false},
		{Missions.MissionType.Mission3, false},
		{Missions.MissionType.Mission4, false},
		{Missions.MissionType.Mission5, false},
	};

	public static bool IsUnlocked(Missions.MissionType missionType) {
		if(missionType == Missions.MissionType.Mission1 || missionType == Missions.MissionType.Mission5)
			return true;
		if(missionType == Missions.MissionType.Mission2)
			return finishedMissions[Missions.MissionType.Mission1];
		if(missionType == Missions.MissionType.Mission3)
			return finishedMissions[Missions.MissionType.Mission2];
		if(missionType == Missions.MissionType.Mission4)
			return finishedMissions[Missions.MissionType.Mission3];

		// Any mission type not handled above is locked.
		return false;
	}

	public static void SetMissionFinished(Missions.MissionType missionType) {
		// The indexer assignment adds the key if it is missing instead of throwing.
		finishedMissions[missionType] = true;
	}

	public static Hashtable ToSaveData() {
		var ht = new Hashtable();
		var list = new List<string>();
		if(finishedMissions[Missions.MissionType.Mission1])
			list.Add("1");
		if(finishedMissions[Missions.MissionType.Mission2])
			list.Add("2");
		if(finishedMissions[Missions.MissionType.Mission3])
			list.Add("3");
		if(finishedMissions[Missions.MissionType.Mission4])
			list.Add("4");
		if(finishedMissions[Missions.MissionType.Mission5])
			list.Add("5");
		// Example: with missions 1 and 3 finished the value is [1,3]; with none finished it is [].
		string s = string.Join(",", list.ToArray());
		s = "[" + s + "]";
		ht.Add("unlocked", s);
		return ht;
	}
}
