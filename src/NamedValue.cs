/// <summary>
/// Name-value pair passed with switch events. The value is untyped.
/// </summary>
public struct NamedValue {
	public string name;
	public object value;

	public NamedValue(string name, object value) {
		this.name = name;
		this.value = value;
	}
}
