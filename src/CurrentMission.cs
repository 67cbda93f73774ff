/// <summary>
/// Stores the selected mission type; wasSet becomes true once any value is assigned.
/// </summary>
public static class CurrentMission 
{
	static Missions.MissionType _missionType;

	public static Missions.MissionType missionType
	{
		get
		{
			return _missionType;
		}
		set
		{
			_missionType = value;
			wasSet = true;
		}
	}

	public static bool wasSet
	{
		get;
		private set;
	}
}
