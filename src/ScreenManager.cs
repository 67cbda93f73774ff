using UnityEngine;
using Spaghetti;

// Singleton Facade for interfacing with screens.
public class ScreenManager : SpaghettiMachine {
	
	public TextAsset interfaceDefinition;
	
	void Start() {
		LoadFromString(interfaceDefinition.text);
	
		// The definition must contain a panel of type "Start". Its slot 0 is taken as the entry
		// point.
		Slot startSlot = FindPanelByType("Start").GetSlot(0); // use first out slot
		
		startSlot.ActivateConnected();
	}
	
	// determines if screen is allowed to execute an event
	public bool CanSendEvent(InterfaceScreen screen, string eventName) {
		if(screen.panel.IsActive()) {
			Slot[] outputSlots = screen.panel.GetOutputSlots();
			
			foreach (Slot slot in outputSlots)
				if (slot.GetDataString() == eventName) return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Unlike InterfaceScreen.SendEvent, this activates every matching slot and ignores an unknown
	/// event instead of throwing.
	/// </summary>
	public void SendEvent(InterfaceScreen caller, string eventName) {
		if (caller.panel.IsActive()) {
			Slot[] outputSlots = caller.panel.GetOutputSlots();
			
			foreach (Slot slot in outputSlots)
				if (slot.GetDataString() == eventName) {
					caller.panel.Deactivate();
					slot.ActivateConnected();
				}
			}
	}
}
