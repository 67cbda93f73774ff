/*
 * Editor-set list of camera placements for design icons, each tied to a head set type.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobotIconPresets : MonoBehaviour
{
	public List<RobotIconPreset> presets;
}
