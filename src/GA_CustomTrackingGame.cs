/*
 * Reports gameplay design events to GA.API. It sends the same minute ping and fullscreen count as
 * GA_CustomTracking, plus one event for each mission milestone, tagged with the mission number
 * from Missions.GetMissionInt. OnInitializeMission takes the mission type as an argument, while
 * the other mission methods read CurrentMission.missionType when they are called.
 * OnPlayerEnteredScene also looks up the player's partner and the three equipped weapons and emits
 * one event for each. GA_CustomTrackingGameEvents calls these public methods from its GameEvents
 * subscriptions.
 */
using System.Collections.Generic;
using UnityEngine;

public class GA_CustomTrackingGame : MonoBehaviour
{
	public const float PING_INTERVAL = 60.0f;

	public string timeCreated;

	private float lastEvent;
	private int fullscreenSwitches;

	#region mono

	protected void Awake()
	{
		Master2D.SubscribeToResolutionUpdates(this);

		// Joins the component's ToString text with the seconds since startup, so instances woken
		// at different times carry different labels.
		timeCreated = ToString() + Time.time;
	}

	protected void Update()
	{
		// lastEvent starts at 0, so the first ping fires after 60 seconds of play and each later
		// one fires on the first frame more than 60 seconds after the last.
		if(Time.time > lastEvent + PING_INTERVAL)
		{
			lastEvent = Time.time;

			GA.API.Design.NewEvent(Events.PING);
		}
	}

	#endregion mono

	#region Screen.fullScreen

	private void OnResolutionChanged()
	{
		if (Screen.fullScreen)
		{
			// The count is bumped before sending, so the events carry 1, 2, 3 and so on, counting
			// only changes that end fullscreen.
			GA.API.Design.NewEvent(Events.FULLSCREEN, fullscreenSwitches += 1);
		}
	}

	#endregion Screen.fullScreen

	#region

	public void OnEnteredSimulatorRoom()
	{
		GA.API.Design.NewEvent(Events.SIMULATOR_ROOM_ENTERED);
	}

	public void OnInitializeMission(Missions.MissionType missionType)
	{
		// Uses the mission type passed in, not CurrentMission.
		int missionInt = Missions.GetMissionInt(missionType);
		GA.API.Design.NewEvent(Events.SIMULATOR_ROOM_LEVEL_LOADED, missionInt);
	}

	public void OnPlayerEnteredScene()
	{
		// Reads the mission number before any lookup. If any of the lookups below fail, the method
		// returns without sending anything, including MISSION_ENTERED.
		int missionInt = Missions.GetMissionInt(CurrentMission.missionType);

		GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
		if(playerGameObject == null)
		{
			Debug.LogError("[CUSTOMTRACKINGGAME] Player GameObject not found!");
			return;
		}
		// Searches the Player-tagged object and its children.
		NeuropartnerStats neuropartnerStats = playerGameObject.GetComponentInChildren<NeuropartnerStats>();
		if(neuropartnerStats == null)
		{
			Debug.LogError("[CUSTOMTRACKINGGAME] neuropartnerStats not found!");
			return;
		}

		Missions.PartnerType partner = neuropartnerStats.partnerType;
		string partnerEventname = string.Empty;
		// Wei maps to the Cheung event name. Any partner value not listed falls to
		// MISSION_PARTNER_UNKNOWN, so the partner event sent at the end always has a name.
		switch (partner)
		{
			case Missions.PartnerType.Aleksis:
				partnerEventname = Events.MISSION_PARTNER_ALEKSIS;
				break;
			case Missions.PartnerType.Chuck:
				partnerEventname = Events.MISSION_PARTNER_CHUCK;
				break;
			case Missions.PartnerType.Herc:
				partnerEventname = Events.MISSION_PARTNER_HERC;
				break;
			case Missions.PartnerType.Mako:
				partnerEventname = Events.MISSION_PARTNER_MAKO;
				break;
			case Missions.PartnerType.Raleigh:
				partnerEventname = Events.MISSION_PARTNER_RALEIGH;
				break;
			case Missions.PartnerType.Sasha:
				partnerEventname = Events.MISSION_PARTNER_SASHA;
				break;
			case Missions.PartnerType.Wei:
				partnerEventname = Events.MISSION_PARTNER_CHEUNG;
				break;
			default:
				partnerEventname = Events.MISSION_PARTNER_UNKNOWN;
				break;
		}

		// The weapon manager is looked up on the object tagged "BundleLoader". If it is missing,
		// the partner already resolved is not reported either.
		WeaponManager weaponManager = Hierarchy.GetComponentWithTag<WeaponManager>("BundleLoader");
		if (weaponManager == null)
		{
			Debug.LogError("[CUSTOMTRACKINGGAME] weaponManager not found!");
			return;
		}

		// Slots are read in order 1 to 3. If the same weapon type sits in two slots, its event is
		// sent twice. A type with no case here sends nothing.
		List<WeaponManager.WeaponOption> weaponList = new List<WeaponManager.WeaponOption>();
		weaponList.Add(weaponManager.GetWeaponForSlot(WeaponManager.WeaponSlot.slot1));
		weaponList.Add(weaponManager.GetWeaponForSlot(WeaponManager.WeaponSlot.slot2));
		weaponList.Add(weaponManager.GetWeaponForSlot(WeaponManager.WeaponSlot.slot3));

		foreach(WeaponManager.WeaponOption wo in weaponList)
		{
			switch(wo.type)
			{
				case Missions.WeaponType.ChestLauncher:
					GA.API.Design.NewEvent(Events.MISSION_WEAPON_CHEST_LAUNCHER, missionInt);
					break;
				case Missions.WeaponType.HeadWrecker:
					GA.API.Design.NewEvent(Events.MISSION_WEAPON_HEAD_WRECKER, missionInt);
					break;
				case Missions.WeaponType.Incinerator:
					GA.API.Design.NewEvent(Events.MISSION_WEAPON_INCINERATOR, missionInt);
					break;
				case Missions.WeaponType.OrbitalGuillotine:
					GA.API.Design.NewEvent(Events.MISSION_WEAPON_GUILLOTINE, missionInt);
					break;
				case Missions.WeaponType.PulseGauntlet:
					GA.API.Design.NewEvent(Events.MISSION_WEAPON_PULSE_GAUNTLET, missionInt);
					break;
				case Missions.WeaponType.StrobeCannon:
					GA.API.Design.NewEvent(Events.MISSION_WEAPON_STROBE_CANNON, missionInt);
					break;
				default:
					break;
			}
		}

		// Weapon events go out first, then mission entered, then the partner event, all with the
		// same mission number.
		GA.API.Design.NewEvent(Events.MISSION_ENTERED, missionInt);
		GA.API.Design.NewEvent(partnerEventname, missionInt);
	}

	public void OnPlayerDied()
	{
		int missionInt = Missions.GetMissionInt(CurrentMission.missionType);
		// Tags the death with whichever mission CurrentMission holds at the time of the call.
		GA.API.Design.NewEvent(Events.MISSION_DIED, missionInt);
	}

	public void OnOpenExitPortal()
	{
		int missionInt = Missions.GetMissionInt(CurrentMission.missionType);
		GA.API.Design.NewEvent(Events.MISSION_FINISHED, missionInt);
	}

	public void OnPlayerExitScene()
	{
		int missionInt = Missions.GetMissionInt(CurrentMission.missionType);
		GA.API.Design.NewEvent(Events.MISSION_ENTERED_RESULT_ROOM, missionInt);
	}

	#endregion

	/// <summary>
	/// Event name strings sent through GA.API.Design.NewEvent.
	/// </summary>
	public class Events
	{
		public const string PING = "Ping";
		public const string FULLSCREEN = "SwitchToFullscreen";

		public const string SHATTERDOME_ENTERED = "ShatterdomeEntered";
		public const string SHATTERDOME_CLICK_SIM = "ShatterdomeClickSimulatorRoom";
		public const string SHATTERDOME_CLICK_JAEGER = "ShatterdomeClickJaeger";

		public const string SIMULATOR_ROOM_ENTERED = "SimulatorRoomEntered";
        public const string SIMULATOR_ROOM_LEVEL_LOADED = "SimulatorRoomLevelLoaded";

        public const string MISSION_ENTERED                  = "MissionEntered";
        public const string MISSION_PARTNER_RALEIGH			 = "MissionPartnerRaleigh";
        public const string MISSION_PARTNER_MAKO             = "MissionPartnerMako";
        public const string MISSION_PARTNER_HERC             = "MissionPartnerHerc";
        public const string MISSION_PARTNER_CHUCK            = "MissionPartnerChuck";
        public const string MISSION_PARTNER_ALEKSIS          = "MissionPartnerAleksis";
        public const string MISSION_PARTNER_CHEUNG           = "MissionPartnerCheung";
        public const string MISSION_PARTNER_SASHA            = "MissionPartnerSasha";
        public const string MISSION_PARTNER_UNKNOWN          = "MissionPartnerUnknown";
        public const string MISSION_WEAPON_CHEST_LAUNCHER	 = "MissionWeaponChestLauncher";
        public const string MISSION_WEAPON_GUILLOTINE        = "MissionWeaponGuillotine";
        public const string MISSION_WEAPON_INCINERATOR       = "MissionWeaponIncinerator";
        public const string MISSION_WEAPON_PULSE_GAUNTLET    = "MissionWeaponPulseGauntlet";
        public const string MISSION_WEAPON_HEAD_WRECKER      = "MissionWeaponHeadWrecker";
        public const string MISSION_WEAPON_STROBE_CANNON     = "MissionWeaponStrobeCannon";
        public const string MISSION_DIED                     = "MissionDied";
        public const string MISSION_FINISHED                 = "MissionFinished";
        public const string MISSION_ENTERED_RESULT_ROOM      = "MissionEnteredResultRoom";
	}
}
