/*
 * Builds a robot's body from swappable parts. Each part is loaded from its own asset bundle and
 * grafted onto a bone of an already instantiated rig. ComposeFromJSON reads a "parts" table, works
 * out each part's set from its file name, and starts one LoadRobotPartImpl coroutine per part. It
 * returns a coroutine that waits until every tracked RobotPartHandle is valid, averaging their
 * progress as it goes. Each loaded part replaces any part in the same slot, is tagged with a
 * RobotPart and has its renderers subscribed to the target's RobotShaderSettings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// The RobotComposer assembles a modular character based off a json string. Each json object is named by category,
/// with IDs corresponding to file names.
/// </summary>
public class RobotComposer : MonoBehaviour
{
	/// <summary>
	/// Each value maps to a name constant below in GetPartName, and ComposeFromJSON recognises a
	/// set by finding that name inside a bundle file name.
	/// </summary>
	public enum SetType
	{
		striker,
		cherno,
		gypsy,
		chestLauncher_game,
		chestLauncher,
		incinerator_game,
		blaster,
		blaster_game,
		sword,
		sword_game
	}

	/// <summary>
	/// These are bundle name templates whose "&lt;&lt;1&gt;&gt;" token Replace swaps for a set
	/// name. Feet share the lower-leg bundle and hands share the lower-arm bundle.
	/// </summary>
	public const string FOOT_FILE = "scene_<<1>>_lowerLegs";
	public const string LOWER_LEGS_FILE = "scene_<<1>>_lowerLegs";
	public const string UPPER_LEGS_FILE = "scene_<<1>>_upperLegs";
	public const string LOWER_ARMS_FILE = "scene_<<1>>_lowerArms";
	public const string HAND_FILE = "scene_<<1>>_lowerArms";
	public const string UPPER_ARMS_FILE = "scene_<<1>>_upperArms";
	public const string HEAD_FILE = "scene_<<1>>_head";
	public const string CHEST_FILE = "scene_<<1>>_chest";
	public const string CHERNO_NAME = "cherno";
	public const string STRIKER_NAME = "striker";
	public const string GYPSY_NAME = "gypsy";
	/// <summary>
	/// "chestLauncher" is contained in "chestLauncher_game", as "blaster" and "sword" are in their
	/// _game names, so ComposeFromJSON tests each _game name first.
	/// </summary>
	public const string CHESTLAUNCHER_NAME = "chestLauncher";
	public const string CHESTLAUNCHER_GAME_NAME = "chestLauncher_game";
	public const string INCINERATOR_GAME_NAME = "incinerator_game";
	public const string BLASTER_NAME = "blaster";
	public const string BLASTER_GAME_NAME = "blaster_game";
	public const string SWORD_NAME = "sword";
	public const string SWORD_GAME_NAME = "sword_game";

	/// <summary>
	/// Gets a value indicating whether the robot has been composed.
	/// </summary>
	/// <value><c>true</c> if this instance is composed; otherwise, <c>false</c>.</value>
	public bool isComposed {
		get;
		private set;
	}

	/// <summary>
	/// Average of all tracked part handles' progress, from 0 to 1, forced to 1 once every part is
	/// valid.
	/// </summary>
	public float progress {
		get;
		private set;
	}

	public Hashtable baseConfig {
		get;
		private set;
	}

	private BundleLoader loader;
	
	/// <summary>
	/// Only ComposeFromJSON adds to this list and it is not cleared between calls, so
	/// WaitForPartsImpl averages every handle added so far.
	/// </summary>
	public List<RobotPartHandle> parts = new List<RobotPartHandle>();

	private void Awake()
	{
		// Found by tag, so a GameObject tagged "BundleLoader" with that component must exist
		// before any load here.
		loader = Hierarchy.GetComponentWithTag<BundleLoader>("BundleLoader");
	}

	/// <summary>
	/// For example, (gypsy, head) gives "scene_gypsy_head" and (blaster, handRight) gives
	/// "scene_blaster_lowerArms". An unhandled enum value throws.
	/// </summary>
	public static string GetPartName(SetType setType, RobotPartHandle.PartType partType)
	{
		string file = null;
		string character = null;
		
		switch(partType)
		{
			case RobotPartHandle.PartType.lowerArmLeft: 
			case RobotPartHandle.PartType.lowerArmRight:
				file = LOWER_ARMS_FILE;
				break;
			case RobotPartHandle.PartType.upperArmLeft: 
			case RobotPartHandle.PartType.upperArmRight:
				file = UPPER_ARMS_FILE;
				break;
			case RobotPartHandle.PartType.lowerLegLeft: 
			case RobotPartHandle.PartType.lowerLegRight:
				file = LOWER_LEGS_FILE;
				break;
			case RobotPartHandle.PartType.upperLegLeft:
			case RobotPartHandle.PartType.upperLegRight:
				file = UPPER_LEGS_FILE;
				break;
			case RobotPartHandle.PartType.head: 
				file = HEAD_FILE;
				break;
			case RobotPartHandle.PartType.chest: 
				file = CHEST_FILE;
				break;
			case RobotPartHandle.PartType.footLeft:
			case RobotPartHandle.PartType.footRight:
				file = LOWER_LEGS_FILE;
				break;
			case RobotPartHandle.PartType.handLeft:		
			case RobotPartHandle.PartType.handRight:	
				file = LOWER_ARMS_FILE;
				break;
			default: 
				throw new System.Exception("Unknown partType " + partType);
		}

		switch(setType)
		{
			case SetType.cherno:                    character = CHERNO_NAME;                    break;
			case SetType.gypsy:                     character = GYPSY_NAME;                     break;
			case SetType.striker:                   character = STRIKER_NAME;                   break;
			case SetType.chestLauncher:             character = CHESTLAUNCHER_NAME;             break;
			case SetType.chestLauncher_game:        character = CHESTLAUNCHER_GAME_NAME;        break;
			case SetType.incinerator_game:          character = INCINERATOR_GAME_NAME;          break;
			case SetType.blaster:                   character = BLASTER_NAME;                   break;
			case SetType.blaster_game:              character = BLASTER_GAME_NAME;              break;
			case SetType.sword:                     character = SWORD_NAME;                     break;
			case SetType.sword_game:                character = SWORD_GAME_NAME;                break;
			default: 
				throw new System.Exception("Unknown SetType " + setType);
		}

		return Replace(file, character);
	}

	/// <summary>
	/// Replaces each "&lt;&lt;n&gt;&gt;" token with the n-th argument, counting from 1; tokens
	/// without a matching argument stay as they are.
	/// </summary>
	private static string Replace(string word, params string[] replacements)
	{
		StringBuilder target = new StringBuilder(word);
		for(int i = 0; i < replacements.Length; i++)
		{
			StringBuilder match = new StringBuilder("<<");
			match.Append( (i+1).ToString());
			match.Append(">>");
			target.Replace(match.ToString(), replacements[i]);
		}
		return target.ToString();
	}

	public Coroutine ComposeFromJSON(Hashtable js, RobotHandle target, bool removeMeshes = false)
	{
		// Expects a table keyed by PartType names, each value a table holding a "file" bundle name
		// and an optional "decals" table; a key that is not a PartType name makes Enum.Parse
		// throw.
		Hashtable partsList = (Hashtable)js["parts"];
		baseConfig = js;
		foreach(DictionaryEntry pair in partsList)
		{
			RobotPartHandle.PartType partType = (RobotPartHandle.PartType) System.Enum.Parse(typeof(RobotPartHandle.PartType), (string) pair.Key);
			RobotPartHandle handle = new RobotPartHandle(partType);

			// Falls back to striker when no known set name occurs. For example,
			// "scene_blaster_game_chest" also contains "blaster", so testing blaster_game first is
			// what keeps it blaster_game.
			SetType setType = SetType.striker;
			string file = (string)((Hashtable)pair.Value)["file"];
			if(file.Contains(GYPSY_NAME)) 					        setType = SetType.gypsy;
			else if(file.Contains(CHERNO_NAME))				        setType = SetType.cherno;
			else if(file.Contains(CHESTLAUNCHER_GAME_NAME))	  	    setType = SetType.chestLauncher_game;
			else if(file.Contains(CHESTLAUNCHER_NAME))		  	    setType = SetType.chestLauncher;
			else if(file.Contains(INCINERATOR_GAME_NAME))	  	        setType = SetType.incinerator_game;
			else if(file.Contains(BLASTER_GAME_NAME))		  	        setType = SetType.blaster_game;
			else if(file.Contains(BLASTER_NAME))		  	            setType = SetType.blaster;
			else if(file.Contains(SWORD_GAME_NAME))		  	            setType = SetType.sword_game;
			else if(file.Contains(SWORD_NAME))		  	                setType = SetType.sword;

			Hashtable decals = (Hashtable) (((Hashtable)pair.Value)["decals"]);

			// The JSON file string is loaded as given, not rebuilt through GetPartName.
			StartCoroutine(LoadRobotPartImpl(target, file, partType, setType, handle, decals, removeMeshes));
			parts.Add(handle);
		}
		return StartCoroutine(WaitForPartsImpl());
	}

	/// <summary>
	/// Yields before the first check, so it always takes at least one frame. Two parts at 0.5 and
	/// 1.0 report 0.75; with no parts the loop ends at once and progress is 1.
	/// </summary>
	private IEnumerator WaitForPartsImpl()
	{
		progress = 0;
		bool allValid = false;
		while(!allValid)
		{
			yield return null;
			allValid = true;
			progress = 0;
			foreach(RobotPartHandle rph in parts)
			{
				progress += rph.progress;
				allValid = allValid && rph.isValid;
			}
			progress /= parts.Count;
		}
		progress = 1;
	}

	public void ToJSON(StringBuilder s)
	{
	}

	public Coroutine PreLoadBodyPart(SetType setType, RobotPartHandle.PartType partType)
	{
		BundleLoader.BundleHandle bundleHandle;
		return loader.LoadBundle(GetPartName(setType, partType), out bundleHandle, false);
	}

	/// <summary>
	/// The target must already be valid. This path applies no decals and does not add the handle to
	/// parts.
	/// </summary>
	public Coroutine LoadRobotPart(RobotHandle target, SetType setType, RobotPartHandle.PartType partType, out RobotPartHandle handle, bool removeMeshes = false)
	{
		if(target == null || !target.isValid) {
			throw new System.ArgumentException(target == null? "Robot target is null!": "Robot target is not done loading yet!");
		}

		handle = new RobotPartHandle(partType);
		return StartCoroutine(LoadRobotPartImpl(target, GetPartName(setType, partType), partType, setType, handle, null, removeMeshes));
	}

	private void RemoveExistingParts(RobotHandle target, RobotPartHandle.PartType type)
	{
		foreach(RobotPart part in target.gameObject.GetComponentsInChildren<RobotPart>())
		{
			if(part.partType == type)
			{
				foreach(Renderer r in part.gameObject.GetComponentsInChildren<Renderer>())
				{
					target.shaderSettings.Unsubscribe(r);
				}
				GameObject.Destroy(part.gameObject);
			}
		}
	}

	private IEnumerator LoadRobotPartImpl(RobotHandle target, string partName, RobotPartHandle.PartType partType, SetType setType, RobotPartHandle partHandle, Hashtable decals = null, bool removeMeshes = false)
	{
		// The load call's coroutine is not awaited; the bundle handle is polled each frame
		// instead, and its progress is copied to the part handle.
		loader.LoadBundle(partName, out partHandle.bundleHandle);
		while(!partHandle.bundleHandle.isValid)
		{
			partHandle.progress = partHandle.bundleHandle.progress;
			yield return null;
		}

		// The old part is removed only once the new bundle is ready, so the robot keeps it while
		// loading.
		RemoveExistingParts(target, partType);

		partHandle.partPrefab = partHandle.bundleHandle.prefab;
		// The bundle prefab holds a whole body. It is instantiated only to read its
		// BoneConnectionLookup, the subtree under this part's bone is cloned, and the full copy is
		// destroyed.
		GameObject gob = (GameObject)GameObject.Instantiate(partHandle.partPrefab);
		BoneConnectionLookup bcl = gob.GetComponent<BoneConnectionLookup>();
		GameObject go = (GameObject)GameObject.Instantiate(bcl.bones[partType].gameObject);
		GameObject.Destroy(gob);
		if(removeMeshes)
		{
			foreach(MeshCollider messie in go.GetComponentsInChildren<MeshCollider>())
			{
				GameObject.Destroy(messie);
			}
		}
		// Snaps the part onto the rig's matching bone with zero local offset and rotation.
		go.transform.parent = target.boneConnections.bones[partType];
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		RobotPart rp = go.AddComponent<RobotPart>();
		rp.partType = partType;
		rp.setType = setType;
		foreach(Renderer r in go.GetComponentsInChildren<Renderer>())
		{
			target.shaderSettings.Subscribe(r);
		}
		partHandle.instance = go;
		// Marked valid before the decals are applied, but no yield comes between, so decals are
		// set in the same frame.
		partHandle.MarkValid();

		if(decals != null)
		{
			SwitchDecal decal = go.GetComponent<SwitchDecal>();
			if(decal != null)
			{
				decal.SetFromJSON(decals);
			}
		}
	}
}
