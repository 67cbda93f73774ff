/// <summary>
/// Two wrap choices for a style: clamp or repeat.
/// </summary>
public enum StyleWrap
{
	clamp,
	repeat
}
