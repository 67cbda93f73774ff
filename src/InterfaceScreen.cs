using UnityEngine;
using System.Collections.Generic;
using Spaghetti;

/// <summary>
/// Base for screens driven by a Spaghetti panel. The component stays disabled, so Update never
/// runs, except while its panel is active.
/// </summary>
public abstract class InterfaceScreen : MonoBehaviour {

	// State machine panel that represents this screen
	public Panel panel { get; private set; }

	// Always disable at start
	void Awake() { enabled = false; }

	public void HelloMaster(Panel panel) {
		this.panel = panel;
		Initialize();
	}

	public void OnPanelActivated(Panel panel) {
		enabled = true; // enables Update()
		Activate();
	}
	
	public void OnPanelDeactivated(Panel panel) {
		enabled = false; // disables Update()
		Deactivate();
	}

	// Called to initialize variables and game objects
	protected virtual void Initialize() {}
		
	// Called when this state machine is activated
	protected virtual void Activate() {}
	
	// Called when this state machine is deactivated
	protected virtual void Deactivate() {}
	
	/// <summary>
	/// Returns silently if the panel is inactive. Otherwise this panel is deactivated before the
	/// matching slot activates its targets.
	/// </summary>
	protected void SendEvent(string eventName, params NamedValue[] variables) {
		// These events must be explicitly allowed
		if (!panel.IsActive())
			return;
		
		// Deactivate current screen
		panel.Deactivate();

		HandleEvent(eventName, false, variables);
	}

	// Same as SendEvent but will deactivate all panels activated currently by this panel, (not including this panel)
	protected void SendSwitchEvent(string eventName, params NamedValue[] variables) {
		if (!panel.IsActive())
			return;
		
		HandleEvent(eventName, true, variables);
	}

	/// <summary>
	/// If several output slots match eventName, the last one wins. With deactivateOther, panels on
	/// non-matching slots are deactivated even when no slot matches and the throw follows.
	/// </summary>
	private void HandleEvent(string eventName, bool deactivateOther, params NamedValue[] variables) {
		Slot s = null;
		
		// Get the specified output slot
		Slot[] outputSlots = panel.GetOutputSlots();
		foreach (Slot slot in outputSlots) {
			if (slot.GetDataString() == eventName)
				s = slot;
			else if(deactivateOther) {
				Slot[] connectedSlots = slot.GetConnectedSlots();
				
				foreach(Slot c in connectedSlots)
					c.GetPanel().Deactivate();
			}
		}

		if (s == null)
			throw new KeyNotFoundException("Spaghetti slot not found: " + eventName);
		
		ActivateSlot(s, variables);
	}

	private void ActivateSlot(Slot s, params NamedValue[] variables) {
		// Activate each screens panel that is connected to the slot
		Slot[] connectedSlots = s.GetConnectedSlots();
		
		foreach (Slot connected in connectedSlots) {
			Panel p = connected.GetPanel();
			
			// Variables are set before Activate so each target already holds them when it
			// activates.
			if(variables != null) {				
				foreach(NamedValue v in variables)
					p.SetVariable(v.name, v.value);
			} 
			
			p.Activate();
		}
	}
}
