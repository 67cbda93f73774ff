/// <summary>
/// An enum whose single member, fixedAlign, has the value 0.
/// </summary>
public enum PivotType
{
	fixedAlign
}
