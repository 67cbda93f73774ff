/*
 * Switches a button's border texture, its scale and the tint of extra renderers from its hover and
 * selected flags, and plays a sound on select and on hover-enter.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonHighlight : MonoBehaviour
{
	public Texture2D normalTexture;
	public Texture2D selectedTexture;
	public Texture2D hoverTexture;
	public Renderer borderRenderer;
	private bool selected = false;
	private bool hovered = false;
	public float selectedScale = 1.3f;
	public float hoverScale = 1.1f;
	private Vector3 baseScale;
	
	public List<Renderer> darkenWhenNormal;
	
	public AudioAsset hoverSound;
	public AudioAsset clickSound;
	
	private Transform _trans;
	public Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}


	void Awake ()
	{
		// Captured once, so repeated scaling stays relative to the original size.
		baseScale = trans.localScale;
	}
	
	public void OnSelect()
	{
		selected = true;
		UpdateArt();
		AudioPlayer.Blast(clickSound);
	}
	
	public void OnDeselect()
	{
		selected = false;
		UpdateArt();
	}
	
	public void OnSelectionMouseEnter()
	{
		hovered = true;
		UpdateArt();
		AudioPlayer.Blast(hoverSound);
	}
	
	public void OnSelectionMouseExit()
	{
		hovered = false;
		UpdateArt();
	}
	
	/// <summary>
	/// Selected overrides hovered for both texture and scale. With the default values, selected
	/// gives 1.3 times the Awake scale, hover alone gives 1.1, and neither gives 1.0. Accessing
	/// .material gives each renderer its own material instance.
	/// </summary>
	private void UpdateArt()
	{
		borderRenderer.material.mainTexture = hovered ? hoverTexture : normalTexture;
		borderRenderer.material.mainTexture = selected ? selectedTexture : borderRenderer.material.mainTexture;
		float scale = hovered ? hoverScale: 1.0f;
		scale = selected ? selectedScale : scale;
		trans.localScale = baseScale * scale;
				
		foreach (Renderer rnd in darkenWhenNormal)
		{
			rnd.material.color = (hovered || selected ? Color.white : new Color(0.3f, 0.3f, 0.3f, 0.7f));
		}
	}
}
