/*
 * Maps names set in the inspector to bone transforms; GetLimb returns the bone of the first limb
 * whose name matches exactly, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimbLookup : MonoBehaviour
{
	[System.Serializable]
	public class Limb
	{
		public string name;
		public Transform bone;
	}

	public List<Limb> limbs = new List<Limb>();

	public Transform GetLimb(string limbName)
	{
		Limb l = limbs.Find(e => e.name == limbName);
		return l != null ? l.bone : null;
	}
}
