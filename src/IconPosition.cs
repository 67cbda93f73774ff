using UnityEngine;

#region Enums
	/// <summary>
	/// Left comes first, so it is the default value.
	/// </summary>
	public enum IconPosition {
		Left, Right, Top, Bottom
	}
#endregion
