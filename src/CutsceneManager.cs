/*
 * Tracks active cutscene requesters, raising the started event only when the first joins and the
 * ended event when none remain.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cutscene manager.
/// 
/// Handles disabling/enabling camera control via events
/// </summary>
public class CutsceneManager : MonoBehaviour {
	
	List<MonoBehaviour> triggers = new List<MonoBehaviour>();
	
	public bool inCutscene {
		get{
			return triggers.Count > 0;
		}
	}
	
	public void AddCutscene(MonoBehaviour requester){
		// A duplicate request neither re-adds nor re-fires.
		if(!triggers.Contains(requester)) {
			if(!inCutscene){
				GameEvents.OnCutsceneStarted(requester);
			}
			triggers.Add(requester);
		}
	}
	
	public void RemoveCutscene(MonoBehaviour requester){
		// Removing an unknown requester still fires the ended event if the list is empty.
		triggers.Remove(requester);
		if(!inCutscene){
			GameEvents.OnCutsceneEnded(requester);
		}
	}
}
