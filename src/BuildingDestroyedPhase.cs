/*
 * Mission-failed phase with no additions of its own, kept as a separate type for building losses.
 */
using UnityEngine;

public class BuildingDestroyedPhase : MissionFailedPhase
{
}
