/*
 * Mission-failed phase with no additions of its own, kept as a separate type for chopper losses.
 */
using UnityEngine;

public class ChoppersDestroyedPhase : MissionFailedPhase
{
}
