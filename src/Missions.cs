/*
 * Maps the game's mission, kaiju, partner, weapon and notification enums to text keys. Most
 * lookups are a switch returning a fixed key string, and values with no case throw
 * System.Exception. GetMissionInt returns -1 for unmatched values instead of throwing.
 * GetKaijuPowerMoveTitleKey and GetNotificationKey use no switch.
 */
using UnityEngine;

public static class Missions
{
	/// <summary>
	/// GetMissionInt turns these into the numbers 1 to 5 in declaration order.
	/// </summary>
	public enum MissionType
	{
		Mission1,
		Mission2,
		Mission3,
		Mission4,
		Mission5
	};

	/// <summary>
	/// A MissionType cast from an int outside the five members, such as (MissionType)9, reaches the
	/// throw.
	/// </summary>
	public static string GetCategoryKey( MissionType type )
	{
		switch( type )
		{
			case MissionType.Mission1:
			return "MISSION1_CATEGORY";
			case MissionType.Mission2:
			return "MISSION2_CATEGORY";
			case MissionType.Mission3:
			return "MISSION3_CATEGORY";
			case MissionType.Mission4:
			return "MISSION4_CATEGORY";
			case MissionType.Mission5:
			return "MISSION5_CATEGORY";
		}
		
		throw new System.Exception("Mission type: " + type + " not supported");
	}

	/// <summary>
	/// Same coverage and throw as GetCategoryKey, with a _SUBTITLE key.
	/// </summary>
	public static string GetSubtitleKey( MissionType type )
	{
		switch( type )
		{
		case MissionType.Mission1:
			return "MISSION1_SUBTITLE";
		case MissionType.Mission2:
			return "MISSION2_SUBTITLE";
		case MissionType.Mission3:
			return "MISSION3_SUBTITLE";
		case MissionType.Mission4:
			return "MISSION4_SUBTITLE";
		case MissionType.Mission5:
			return "MISSION5_SUBTITLE";
		}
		
		throw new System.Exception("Mission type: " + type + " not supported");
	}

	/// <summary>
	/// Same coverage and throw, with a _TITLE key.
	/// </summary>
	public static string GetTitleKey( MissionType type )
	{
		switch( type )
		{
		case MissionType.Mission1:
			return "MISSION1_TITLE";
		case MissionType.Mission2:
			return "MISSION2_TITLE";
		case MissionType.Mission3:
			return "MISSION3_TITLE";
		case MissionType.Mission4:
			return "MISSION4_TITLE";
		case MissionType.Mission5:
			return "MISSION5_TITLE";
		}
		
		throw new System.Exception("Mission type: " + type + " not supported");
	}

	/// <summary>
	/// Unlike the key lookups, an unmatched value gives -1 instead of throwing: Mission4 gives 4,
	/// while (MissionType)9 gives -1.
	/// </summary>
	public static int GetMissionInt( MissionType type )
	{
		int number = -1;
		switch( type )
		{
		case MissionType.Mission1:
			number = 1;
			break;
		case MissionType.Mission2:
			number = 2;
			break;
		case MissionType.Mission3:
			number = 3;
			break;
		case MissionType.Mission4:
			number = 4;
			break;
		case MissionType.Mission5:
			number = 5;
			break;
		}
		
		return number;
	}

	/// <summary>
	/// Jordi has no case in GetKaijuPowerMoveInfoKey, GetKaijuInfoKey or GetKaijuNameKey, so
	/// passing it to them throws.
	/// </summary>
	public enum Kaiju
	{
		Knifehead,
		Onibaba,
		Leatherback,
		Sydney,
		Jordi
	}

	/// <summary>
	/// The type argument is ignored: every kaiju gets the same title key.
	/// </summary>
	public static string GetKaijuPowerMoveTitleKey( Kaiju type )
	{
		return "KAIJU_POWERMOVE_TITLE";
	}

	public static string GetKaijuPowerMoveInfoKey( Kaiju type )
	{	
		switch( type )
		{
		case Kaiju.Knifehead:
			return "KAIJU_KNIFEHEAD_POWERMOVE_INFO";
		case Kaiju.Onibaba:
			return "KAIJU_ONIBABA_POWERMOVE_INFO";
		case Kaiju.Leatherback:
			return "KAIJU_LEATHERBACK_POWERMOVE_INFO";
		case Kaiju.Sydney:
			return "KAIJU_SYDNEY_POWERMOVE_INFO";
			
		}
		
		throw new System.Exception("Mission type: " + type + " not supported");
	}


	public static string GetKaijuInfoKey( Kaiju type )
	{	
		switch( type )
		{
		case Kaiju.Knifehead:
			return "KAIJU_KNIFEHEAD_INFO";
		case Kaiju.Onibaba:
			return "KAIJU_ONIBABA_INFO";
		case Kaiju.Leatherback:
			return "KAIJU_LEATHERBACK_INFO";
		case Kaiju.Sydney:
			return "KAIJU_SYDNEY_INFO";

		}
		
		throw new System.Exception("Mission type: " + type + " not supported");
	}

	public static string GetKaijuNameKey( Kaiju type )
	{
		switch( type )
		{
		case Kaiju.Knifehead:
			return "KAIJU_KNIFEHEAD_NAME";
		case Kaiju.Onibaba:
			return "KAIJU_ONIBABA_NAME";
		case Kaiju.Leatherback:
			return "KAIJU_LEATHERBACK_NAME";
		case Kaiju.Sydney:
			return "KAIJU_SYDNEY_NAME";
			
		}
		
		throw new System.Exception("Mission type: " + type + " not supported");
	}

	/// <summary>
	/// GetPartnerNameKey covers all seven members; GetPartnerInfoKey covers only Mako, Chuck, Herc
	/// and Raleigh.
	/// </summary>
	public enum PartnerType
	{
		Mako,
		Chuck,
		Herc,
		Raleigh,
		Aleksis,
		Sasha,
		Wei
	}

	/// <summary>
	/// Slots are zero-based in code but one-based in the key: 0 gives WEAPON_SLOT_1 and 2 gives
	/// WEAPON_SLOT_3. Any other int, such as 3 or -1, throws.
	/// </summary>
	public static string GetWeaponSlotNameKey( int slot )
	{
		switch( slot )
		{
		case 0:
			return "WEAPON_SLOT_1";
		case 1:
			return "WEAPON_SLOT_2";
		case 2: 
			return "WEAPON_SLOT_3";
		}

		throw new System.Exception("Slot number: " + slot + " not supported");
	}

	/// <summary>
	/// The switches in GetWeaponNameKey and GetWeaponInfoKey cover all six members.
	/// </summary>
	public enum WeaponType
	{
		ChestLauncher,
		OrbitalGuillotine,
		StrobeCannon,
		HeadWrecker,
		Incinerator,
		PulseGauntlet
	}

	/// <summary>
	/// Case order differs from the enum's order, which does not matter to a switch. Keys don't
	/// always repeat the member name: OrbitalGuillotine gives POWER_MOVE_GUILLOTINE.
	/// </summary>
	public static string GetWeaponNameKey( WeaponType type )
	{
		switch( type )
		{
		case WeaponType.ChestLauncher:
			return "POWER_MOVE_CHESTLAUNCHER";
		case WeaponType.Incinerator:
			return "POWER_MOVE_INCINERATOR";
		case WeaponType.OrbitalGuillotine:
			return "POWER_MOVE_GUILLOTINE";
		case WeaponType.StrobeCannon:
			return "POWER_MOVE_STROBECANNON";
		case WeaponType.HeadWrecker:
			return "POWER_MOVE_HEADWRECKER";
		case WeaponType.PulseGauntlet:
			return "POWER_MOVE_PULSEGAUNTLET";
		}

		throw new System.Exception("Weapon type: " + type + " not supported");
	}

	/// <summary>
	/// Same mapping as GetWeaponNameKey with an _INFO suffix, so a new weapon needs a case in both.
	/// </summary>
	public static string GetWeaponInfoKey( WeaponType type )
	{
		switch( type )
		{
		case WeaponType.ChestLauncher:
			return "POWER_MOVE_CHESTLAUNCHER_INFO";
		case WeaponType.Incinerator:
			return "POWER_MOVE_INCINERATOR_INFO";
		case WeaponType.OrbitalGuillotine:
			return "POWER_MOVE_GUILLOTINE_INFO";
		case WeaponType.StrobeCannon:
			return "POWER_MOVE_STROBECANNON_INFO";
		case WeaponType.HeadWrecker:
			return "POWER_MOVE_HEADWRECKER_INFO";
		case WeaponType.PulseGauntlet:
			return "POWER_MOVE_PULSEGAUNTLET_INFO";
		}
		
		throw new System.Exception("Weapon type: " + type + " not supported");
	}

	/// <summary>
	/// Covers all seven partners, in an order unrelated to the enum.
	/// </summary>
	public static string GetPartnerNameKey( PartnerType type )
	{
		switch( type )
		{
			case PartnerType.Chuck:
			return "PARTNER_CHUCK";
			case PartnerType.Raleigh:
			return "PARTNER_RALEIGH";
			case PartnerType.Mako:
			return "PARTNER_MAKO";
			case PartnerType.Herc:
			return "PARTNER_HERC";
			case PartnerType.Aleksis:
			return "PARTNER_ALEKSIS";
			case PartnerType.Wei:
			return "PARTNER_WEI";
			case PartnerType.Sasha:
			return "PARTNER_SASHA";
		}

		throw new System.Exception("Partner type: " + type + " not supported");
	}

	/// <summary>
	/// Aleksis, Sasha and Wei reach the throw.
	/// </summary>
	public static string GetPartnerInfoKey( PartnerType type )
	{
		switch( type )
		{
			case PartnerType.Chuck:
			return "PARTNER_INFO_CHUCK";
			case PartnerType.Raleigh:
			return "PARTNER_INFO_RALEIGH";
			case PartnerType.Mako:
			return "PARTNER_INFO_MAKO";
			case PartnerType.Herc:
			return "PARTNER_INFO_HERC";
		}
		
		throw new System.Exception("Partner type: " + type + " not supported");
	}



	/// <summary>
	/// Member names double as the keys themselves through GetNotificationKey, so renaming a member
	/// changes its key text. Unity serializes enum fields by their integer value, so inserting a
	/// member before the end shifts the values stored in existing scenes and prefabs.
	/// </summary>
	public enum NotificationKey
	{
		empty,
		notification_mission_briefing,
		notification_mission_objective,
		notification_mission_objective_complete,
		notification_mission_mission_complete,
		notification_mission_1_00,
		notification_mission_1_01,
		notification_mission_1_02,
		notification_mission_1_03,
		notification_mission_1_04,
		notification_mission_1_briefing,
		notification_mission_1_obj1,
		notification_mission_1_obj1_sub1,
		notification_mission_1_obj1_sub2,
		notification_mission_1_obj2,
		notification_mission_1_obj2_complete,
		notification_mission_1_obj3,
		notification_mission_1_obj2_sub1,
		notification_mission_1_obj3_complete,
		notification_mission_2_00,
		notification_mission_2_01,
		notification_mission_2_briefing,
		notification_mission_2_obj1,
		notification_mission_2_obj1_sub1,
		notification_mission_2_complete,
		notification_mission_2_kaiju_arrived,
		notification_warning,
		notification_generic_kaiju1,
		wave_spawned,
		wave_completed,
		wave_compliment,
		helicopters_saved,
		helicopters_safe,
		notification_mission_3_00,
		notification_mission_3_01,
		notification_mission_4_00,
		notification_mission_4_01,
		notification_mission_5_00,
		notification_mission_5_01,
		notification_mission_3_obj1,
		notification_mission_5_obj1,
		snapdragon_power_activated,
		snapdragon_health_activated,
		notification_mission_1_05
	}

	/// <summary>
	/// The member empty maps to string.Empty; every other member returns its own name, so
	/// wave_spawned gives "wave_spawned".
	/// </summary>
	public static string GetNotificationKey(NotificationKey key)
	{
		if(key == NotificationKey.empty)
			return string.Empty;

		return key.ToString();
	}
}
