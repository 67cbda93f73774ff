using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Spaghetti
{
	// Screen graph read from JSON: {"panels": [{"id", "type", "object", "outputs": [[event, target id, ...], ...]}]}.
	// Each panel drives the GameObject named by "object" (optional) through the messages HelloMaster,
	// OnPanelActivated and OnPanelDeactivated, each carrying the panel.
	public class SpaghettiMachine : MonoBehaviour
	{
		List<Panel> panels = new List<Panel>();

		public void LoadFromString(string definition)
		{
			ArrayList nodes = (ArrayList)((Hashtable)JSON.JsonDecode(definition))["panels"];
			Dictionary<string, Panel> byId = new Dictionary<string, Panel>();
			foreach (Hashtable node in nodes)
			{
				string screen = (string)node["object"];
				Panel panel = new Panel((string)node["type"], screen == null ? null : GameObject.Find(screen));
				byId.Add((string)node["id"], panel);
				panels.Add(panel);
			}
			foreach (Hashtable node in nodes)
			{
				if (node["outputs"] == null)
					continue;
				foreach (ArrayList output in (ArrayList)node["outputs"])
				{
					Slot slot = new Slot(byId[(string)node["id"]], (string)output[0]);
					for (int i = 1; i < output.Count; i++)
						slot.connected.Add(byId[(string)output[i]].input);
					slot.GetPanel().outputs.Add(slot);
				}
			}
			foreach (Panel panel in panels)
				panel.Send("HelloMaster");
		}

		public Panel FindPanelByType(string type)
		{
			return panels.Find(p => p.type == type);
		}
	}

	// Activating an active panel, or deactivating an inactive one, does nothing.
	public class Panel
	{
		internal readonly string type;
		internal readonly Slot input;
		internal readonly List<Slot> outputs = new List<Slot>();
		readonly GameObject screen;
		readonly Dictionary<string, object> variables = new Dictionary<string, object>();
		bool active;

		internal Panel(string type, GameObject screen)
		{
			this.type = type;
			this.screen = screen;
			input = new Slot(this, null);
		}

		public void Activate()
		{
			if (active)
				return;
			active = true;
			Send("OnPanelActivated");
		}

		public void Deactivate()
		{
			if (!active)
				return;
			active = false;
			Send("OnPanelDeactivated");
		}

		public bool IsActive()
		{
			return active;
		}

		public Slot[] GetOutputSlots()
		{
			return outputs.ToArray();
		}

		public Slot GetSlot(int index)
		{
			return outputs[index];
		}

		public object GetVariable(string name)
		{
			object value;
			variables.TryGetValue(name, out value);
			return value;
		}

		public void SetVariable(string name, object value)
		{
			variables[name] = value;
		}

		internal void Send(string message)
		{
			if (screen != null)
				screen.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	// An output slot is named by its event and leads to the input slots of its target panels.
	public class Slot
	{
		internal readonly List<Slot> connected = new List<Slot>();
		readonly Panel panel;
		readonly string data;

		internal Slot(Panel panel, string data)
		{
			this.panel = panel;
			this.data = data;
		}

		public void ActivateConnected()
		{
			foreach (Slot slot in connected)
				slot.panel.Activate();
		}

		public Slot[] GetConnectedSlots()
		{
			return connected.ToArray();
		}

		public string GetDataString()
		{
			return data;
		}

		public Panel GetPanel()
		{
			return panel;
		}
	}
}
