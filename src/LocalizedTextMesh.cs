/*
 * Every frame, writes the translation of key into the TextMesh on this object, passed through
 * ToStickyUpper when forceAllCaps is set; a null or empty key clears the text instead.
 */
using UnityEngine;

[AddComponentMenu("Component/LocalizedTextMesh")]
[RequireComponent(typeof(TextMesh))]
public class LocalizedTextMesh : MonoBehaviour
{
	private string 	_key;
	public string	key
	{
		set { _key = value; }
		get { return _key; }
	}

	private TextMesh _textMesh;
	private TextMesh textMesh
	{
		get
		{
			if (_textMesh == null)
				_textMesh = GetComponent<TextMesh>();
			return _textMesh;
		}
	}

	public bool forceAllCaps = true;

	void Update()
	{
		if (string.IsNullOrEmpty(key))
		{
			textMesh.text = string.Empty;
			return;
		}

		string str = Localization.Translate(key);
		textMesh.text = forceAllCaps ? str.ToStickyUpper() : str;
	}
}
