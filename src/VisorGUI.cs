/*
 * Draws the visor texture in the "VISOR" rectangle, with its alpha set to the fade alpha times
 * visorAlpha.
 */
using UnityEngine;

public class VisorGUI : MonoBehaviour, IFadable
{
	// Backing field
	private float _alpha;
	
	public float alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
		}
	}
	
	public Texture2D visor;
	public float visorAlpha = 0.94f;

	private void OnGUI()
	{
		// Unity draws GUI with a higher depth behind GUI with a lower depth, so the visor sits
		// under those.
		GUI.depth = 10;
		GUI.color = new Color( 1, 1, 1, alpha*visorAlpha );
		GUI.DrawTexture( Master2D.Rectangle( "VISOR" ), visor );
	}
}
