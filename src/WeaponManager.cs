/*
 * Keeps one weapon option per slot, saved in PlayerPrefs as comma-separated move names, and
 * applies the selection to the robot. Loading the robot preloads all parts before storing the
 * handle; until then applying does nothing. The busy flag makes overlapping applies wait.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponManager : MonoBehaviour
{
	public enum WeaponSlot
	{
		slot1 = 0,
		slot2 = 1,
		slot3 = 2,
	}

	[Serializable]
	public class WeaponOption
	{
		public Texture2D image;
		public Missions.WeaponType type;
		public RobotComposer.SetType setType;
		public RobotPartHandle.PartType partType;
		public string specialMoveName;
		/// <summary>
		/// When false, the option has no model part and only enables its special move.
		/// </summary>
		public bool hasModelSwap = true;
	}

	public List<WeaponOption> options;

	private bool busy;
	private RobotHandle handle;

	private Dictionary<WeaponSlot, WeaponOption> weapons = new Dictionary<WeaponSlot, WeaponOption>();

	private void OnEnable()
	{
		GameEvents.onRobotLoaded.Subscribe(OnRobotLoaded);

		this.SetWeaponsFromPrefs();
	}

	private void OnDisable()
	{
		GameEvents.onRobotLoaded.Unsubscribe(OnRobotLoaded);
	}

	private WeaponOption FindWeapon(string name)
	{
		foreach (var wep in options)
		{
			if (wep.specialMoveName == name)
			{
				return wep;
			}
		}

		throw new Exception("Could not find weapon option: " + name);
	}

	private Coroutine SetWeaponsFromPrefs()
	{
		// The default always reads the first three options, so options needs at least three
		// entries even when a saved value exists.
		string weaponString = PlayerPrefs.GetString("defaultSelection", options[0].specialMoveName + "," + options[1].specialMoveName + "," + options[2].specialMoveName);

		var weaponNames = weaponString.Split(',');

		WeaponSlot cur = WeaponSlot.slot1;
		// Fills slots in order, advancing with CycleEnum; an unknown name throws from FindWeapon.
		for (int i = 0; i < weaponNames.Length; ++i)
		{
			weapons[cur] = FindWeapon(weaponNames[i]);
			cur = (WeaponSlot)cur.CycleEnum();
		}

		return StartCoroutine("LoadWeaponsOntoRobot");
	}

	private void OnRobotLoaded(RobotHandle handle)
	{
		StartCoroutine(this.OnRobotLoadedImpl(handle));
	}

	private IEnumerator OnRobotLoadedImpl(RobotHandle handle)
	{
		var coset = new CoroutineSet();
		
		foreach (var wo in options)
		{
			coset.Run(handle.composer.PreLoadBodyPart(wo.setType, wo.partType));
		}
		
		yield return coset.WaitForCompletion();
		
		// Set only after every preload finishes, so LoadWeaponsOntoRobot exits at once before
		// then.
		this.handle = handle;
		this.SetWeaponsFromPrefs();
	}

	private int GetNumberFor(WeaponSlot s)
	{
		// Position among the enum values, so slot3 gives 2.
		return Array.IndexOf(Enum.GetValues(typeof(WeaponSlot)), s);
	}

	IEnumerator LoadWeaponsOntoRobot()
	{
		if (handle == null)
			yield break;

		// waith for robot to be free.
		while (busy)
		{
			yield return null;
		}


		// Works on a copy, so SetWeapon calls made during the yields below do not alter this pass;
		// they start their own pass.
		var weapons = new Dictionary<WeaponSlot, WeaponOption>(this.weapons);
		
		busy = true;
		
		// Replace the robot piece
		yield return handle.composer.ComposeFromJSON( handle.composer.baseConfig, handle, true );

		// After rebuilding from the base config, disables the moves of options without a model
		// part; the pass below re-enables the chosen ones.
		foreach (var wo in options)
		{
			if (!wo.hasModelSwap)
			{
				foreach (var move in handle.gameObject.GetComponentsInChildren<SpecialMove>())
				{
					if (move.name == wo.specialMoveName)
					{
						move.enabled = false;
					}
				}
			}
		}

		foreach (var kvp in weapons)
		{
			var wo = kvp.Value;

			if (wo.hasModelSwap)
			{
				RobotPartHandle ph;
				yield return handle.composer.LoadRobotPart(handle, wo.setType, wo.partType, out ph, true);
			}			
		}

		// Each move is enabled only if a slot selected it, and it takes that slot's index.
		foreach (var move in handle.gameObject.GetComponentsInChildren<SpecialMove>())
		{
			bool found = false;
			foreach (var kvp in weapons)
			{
				if (kvp.Value.specialMoveName == move.name)
				{
					found = true;
					move.slotNumber = GetNumberFor(kvp.Key);
				}
			}

			move.enabled = found;
		}
		
		// wait for things to spark up
		yield return null;
		
		// fire!	
		GameEvents.onWeaponSetupChanged.Invoke(handle);

		busy = false;
	}

	public Coroutine SetWeapon(WeaponSlot slot, WeaponOption option)
	{
		// Saves all slots in enum order, so every slot must already hold an option or the lookup
		// throws.
		this.weapons[slot] = option;

		var sb = new System.Text.StringBuilder();

		var first = true;

		foreach (WeaponSlot s in System.Enum.GetValues(typeof(WeaponSlot)))
		{
			if (first == false)
			{
                sb.Append(",");
			}

			first = false;

			sb.Append(this.weapons[s].specialMoveName);
		}

		PlayerPrefs.SetString("defaultSelection", sb.ToString());

		return StartCoroutine("LoadWeaponsOntoRobot");
	}

	/// <summary>
	/// Returns all options minus those chosen for other slots, keeping this slot's current choice
	/// and list order.
	/// </summary>
	public List<WeaponOption> GetOptionsForSlot(WeaponSlot slot)
	{
		//make a copy of all weapon options
		List<WeaponOption> optionsForSlot = new List<WeaponOption>(options);

		//remove "in use" weapons that aren't for this slot
		foreach (KeyValuePair<WeaponSlot, WeaponOption> wpn in weapons)
		{
			if (wpn.Key != slot)
				optionsForSlot.Remove(wpn.Value);
		}

		return optionsForSlot;
	}

	public WeaponOption GetWeaponForSlot(WeaponSlot slot)
	{
		return weapons[slot];
	}
}
