/*
 * Follows one part load: progress mirrors the bundle load, and isValid turns true once the part
 * instance is attached to the rig.
 */
using UnityEngine;

public class RobotPartHandle : Handle
{
	public enum PartType
	{
		upperArmLeft,
		upperArmRight,
		lowerArmLeft,
		lowerArmRight,
		upperLegLeft,
		upperLegRight,
		lowerLegLeft,
		lowerLegRight,
		chest,
		head,
		footLeft,
		footRight,
		handLeft,
		handRight
	};

	public readonly PartType type;
	/// <summary>
	/// Filled through the loader's out parameter when the part load starts.
	/// </summary>
	public BundleLoader.BundleHandle bundleHandle;

	public bool isValid {
		get;
		private set;
	}

	public GameObject partPrefab { get; set; }

	public float progress { get; set; }

	public GameObject instance { get; set; }

	public RobotPartHandle(PartType type)
	{
		this.type = type;
	}

	public void MarkValid()
	{
		isValid = true;
	}
}
