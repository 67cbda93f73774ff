using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wrapper class for attack waves. One of these objects can activate multiple <see cref="AttackWave"/>s.
/// </summary>
public class AttackPhase : LevelPhase
{
	public List<AttackWave> wavesToStart = new List<AttackWave>();
	public List<AttackWaveEvent> waveEventsToStart = new List<AttackWaveEvent>();

	public override void Initialize()
	{
	}

	/// <summary>
	/// Completing the phase force-completes every wave it started.
	/// </summary>
	public override void OnCompleted()
	{
		foreach (AttackWave wave in wavesToStart)
			wave.Complete();
	}

	/// <summary>
	/// Events are activated and then reset, so each one starts fresh on every activation.
	/// </summary>
	public override void OnActivate()
	{
		foreach (AttackWaveEvent e in waveEventsToStart)
		{
			e.Activate();
			e.OnReset();
		}
		
		foreach (AttackWave wave in wavesToStart)
			wave.Activate();
	}
}
