using System.Collections.Generic;

// Volume of a group of players: the product of the modifiers that requesters have set on it.
public class Channel
{
	public enum Identifier { SFX, MUSIC }

	static readonly Channel[] channels = { new Channel(), new Channel() };
	readonly Dictionary<object, float> modifiers = new Dictionary<object, float>();

	public static Channel GetChannel(Identifier id)
	{
		return channels[(int)id];
	}

	public void AddVolumeModifier(object requester, float volume)
	{
		modifiers[requester] = volume;
	}

	public void RemoveVolumeModifier(object requester)
	{
		modifiers.Remove(requester);
	}

	internal float volume
	{
		get
		{
			float v = 1f;
			foreach (float m in modifiers.Values)
				v *= m;
			return v;
		}
	}
}
