using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;
using Part = RobotPartHandle.PartType;
using Set = RobotComposer.SetType;

// The asset bundles: the robot rig, the designer's part and decal tables (two sets to choose from), and the robot
// parts and the chest launcher's chest (scene bundles "scene_<set>_<file>" whose scene holds a LoadContainer with the
// part prefab). Public, so the designer's table can register them too.
public static partial class GameScenes
{
	static readonly Part[] allParts = (Part[])Enum.GetValues(typeof(Part));
	static readonly Set[] sets = { Set.striker, Set.gypsy };
	static Material paint;

	public static void Bundles()
	{
		Host.bundles[RobotLoader.RIG_FILE] = Rig;
		Host.bundles["normal_partinfodata"] = PartTable;
		Host.bundles["normal_decalsdata"] = DecalTable;
		foreach (Set set in sets)
			PartBundles(set, allParts);
		PartBundles(Set.chestLauncher_game, Part.chest);
		PartBundles(Set.sword_game, Part.lowerArmRight);
		PartBundles(Set.incinerator_game, Part.lowerArmLeft);
		PartBundles(Set.blaster_game, Part.upperArmRight);
		Host.AddScene("FightTest", FightTest);
	}

	// The rig the parts hang on: shader settings, composer and the bone lookup on the root (the spawn moves the lookup's
	// object, and the robot's handle, the camera and the HUD follow the root), a bone for every part type under the
	// animated body, Graphics (a part's special move plays on the animation above it), the character shadow, and what
	// the robot fights with.
	public static GameObject Rig()
	{
		GameObject rig = Obj("Jaeger_New", "Player"), body = Obj("Graphics", "SpecialMoveManager", rig);
		rig.Add<RobotShaderSettings>();
		rig.Add<RobotComposer>();
		rig.Add<BoneConnectionLookup>(b => b.links = allParts.Select(p => new BoneConnectionLookup.BoneLink { part = p, bone = Obj(p.ToString(), null, body).transform }).ToList());
		Obj("CharacterShadow", "CharacterShadow", rig).Add<AutoCharacterShadow>();
		RobotCombat(rig, body);
		return rig;
	}

	// One scene bundle for each file of the set (RobotComposer's naming); its prefab has a painted piece for
	// every part type the file holds, its decal switch on it.
	public static void PartBundles(Set set, params Part[] parts)
	{
		paint = paint ?? new ProceduralMaterial { name = "robot_paint" };
		paint.SetTexture("_OutlineColorCode", null);
		foreach (IGrouping<string, Part> file in parts.GroupBy(p => RobotComposer.GetPartName(set, p)))
		{
			string scene = file.Key.Substring(BundleLoader.SCENE_PREFIX.Length);
			Host.bundles[file.Key] = () => null;
			Host.AddScene(scene, () =>
			{
				GameObject data = Obj(scene);
				data.Add<BoneConnectionLookup>(b => b.links = file.Select(p => new BoneConnectionLookup.BoneLink { part = p, bone = WeaponPart(set, Piece(p.ToString(), data)).transform }).ToList());
				data.SetActive(false);
				Obj("LoadContainer", "LoadContainer").Add<LoadContainer>(c => c.AddData(data));
			});
		}
	}

	// Where each part type's piece sits on the body, in the part types' order: its mesh's bounds, which its mesh collider
	// takes for the designer's mouse selection (the game's loader removes the colliders).
	static readonly Vector3[] pieceAt =
	{
		new Vector3(-1.6f, 4.4f, 0f), new Vector3(1.6f, 4.4f, 0f), new Vector3(-1.6f, 3.2f, 0f), new Vector3(1.6f, 3.2f, 0f),
		new Vector3(-0.6f, 2.4f, 0f), new Vector3(0.6f, 2.4f, 0f), new Vector3(-0.6f, 1.2f, 0f), new Vector3(0.6f, 1.2f, 0f),
		new Vector3(0f, 4.2f, 0f), new Vector3(0f, 5.4f, 0f), new Vector3(-0.6f, 0.3f, 0f), new Vector3(0.6f, 0.3f, 0f),
		new Vector3(-1.6f, 2.2f, 0f), new Vector3(1.6f, 2.2f, 0f)
	};

	static GameObject Piece(string name, GameObject parent)
	{
		GameObject go = Obj(name, null, parent);
		Mesh mesh = new Mesh { bounds = new Bounds(pieceAt[(int)Enum.Parse<Part>(name)], Vector3.one) };
		go.Add<MeshRenderer>(r => r.material = paint);
		go.Add<MeshFilter>(f => f.sharedMesh = mesh);
		go.Add<MeshCollider>(c => c.sharedMesh = mesh);
		go.Add<SwitchDecal>();
		return go;
	}

	static GameObject PartTable()
	{
		GameObject go = Obj("normal_partinfodata");
		go.Add<PartInfoData>(d => d.entries = allParts.Select(p => new PartInfoData.Entry
		{
			type = p,
			parts = sets.Select(s => new PartInfo { setType = s, nameKey = s.ToString(), descriptionKey = s + "_info", icon = Tex(s.ToString()) }).ToList()
		}).ToArray());
		return go;
	}

	static GameObject DecalTable()
	{
		GameObject go = Obj("normal_decalsdata");
		go.Add<DecalsData>(d => d.entries = allParts.Select(p => new DecalsData.DecalEntry { type = p, decals = Enumerable.Range(0, 2).Select(i => new DecalItem { decalNum = i, nameKey = "decal_" + i, descriptionKey = "decal_" + i + "_info", icon = Tex("decal_" + i) }).ToList() }).ToArray());
		return go;
	}
}
