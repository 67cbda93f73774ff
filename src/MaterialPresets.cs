/*
 * Component holding a list of material parameter sets and the index of the default one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialPresets : MonoBehaviour {
	public List<MaterialParameters> presets;
	public int defaultPreset = 2;
}
