using System.Collections;

// A saved design: hash names its save slot, data is the design JSON (null for an empty slot).
public class DesignItem : GridItem
{
	public string hash;
	public Hashtable data;
}
