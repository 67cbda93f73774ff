using UnityEngine;
using Spaghetti;
using System.Collections.Generic;

public class InterfaceSwitch : InterfaceScreen
{
	public string defaultSlotName = null; 



	protected List<Slot> outputs {
		get;
		private set;
	}

	protected override void Initialize() {
		outputs = new List<Slot>();
		base.Initialize();
	}

	protected override void Activate() {
		Slot target = null;
		// The panel's "default" variable wins over defaultSlotName; a null or empty value falls
		// back to the field.
		string defaultSlot = panel.GetVariable("default") as string;
		if (string.IsNullOrEmpty(defaultSlot)) {
			defaultSlot = this.defaultSlotName;
		}

		// Rebuilt on every activation and keeps only slots with at least one connection.
		outputs.Clear();
		foreach (var output in panel.GetOutputSlots()) {
			if (output.GetConnectedSlots().Length > 0)
				outputs.Add(output);
			// The default may match an unconnected slot. If several outputs match, the last one
			// wins, and no switch event is sent when none match.
			if (output.GetDataString() == defaultSlot && !string.IsNullOrEmpty(defaultSlot))
				target = output;
		}
		if (target != null) {
			SendSwitchEvent(target.GetDataString(), new NamedValue[0]);
		}

	}

	protected override void Deactivate() {
		base.Deactivate();
		DeactivateConnected();
	}

	/// <summary>
	/// Covers every output slot's connections, not only the slots kept in outputs.
	/// </summary>
	private void DeactivateConnected() {
		var outputs = panel.GetOutputSlots();
		foreach (var output in outputs) {
			Slot[] connected = output.GetConnectedSlots();
			foreach (var cSlot in connected)
				cSlot.GetPanel().Deactivate();
		}
	}
}
