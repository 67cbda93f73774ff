/// <summary>
/// Kinds of GUI style an element can take, from none to identifier.
/// </summary>
public enum StyleType
{
	none,
	button,
	box,
	label,
	textField,
	textArea,
	toggle,
	identifier
}
