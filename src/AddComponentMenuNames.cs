/// <summary>
/// Holds a shared menu path prefix, ending in a slash so names can be appended.
/// </summary>
public static class AddComponentMenuNames
{
	public const string SPECIAL_ATTACKS = "Special Attacks/";
}
