/*
 * Controls the paint decal and effect on a part's renderers, along with its hover and selection
 * tint. Awake collects the materials of the first child renderer plus every listed child renderer,
 * and separately the procedural ones among them. Changing the decal or effect writes the enum
 * inputs to the procedural materials, rebuilds them and runs WaitForMaterial, which tints
 * everything with hoverColor until all rebuilds finish. While that waiting flag is set, highlight
 * calls are ignored and further changes restart the whole rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchDecal : MonoBehaviour
{
	public Color 				activeHighlightAdd = new Color(0.1f, 0.1f, 0.1f, 0.1f);
	public Color 				hoverColor = new Color(0.05f, 0.05f, 0.05f, 0.05f);
	public Color 				selectedColor = new Color(0.05f, 0.05f, 0.05f, 0.05f);
	
	public Texture2D 			highlightTexture;
	public Texture2D 			selectedTexture;

	private int					_currentDecal;
	private int					_currentEffect;

	public int					currentDecal { get { return _currentDecal; } }
	public int 					currentEffect { get { return _currentEffect; } }

	public List<Renderer>		children = new List<Renderer>();
	private Renderer 			rennie;

	private List<Material>		materials = new List<Material>();
	private List<ProceduralMaterial>	procMaterials = new List<ProceduralMaterial>();

	public bool 				waiting { get; private set; }
	private bool 				selected;

	void Awake()
	{
		rennie = GetComponentInChildren<Renderer>();
		
		_currentEffect = 0;
		_currentDecal = 0;

		//this is an endless problem, the inspector references like this one need to be saved across scene loads so the are constant throughout
		//this doesnt happen normally and they are different in builds and prefabs, give up on that aspect
		selectedTexture = HighlightColours.redTexture;

		foreach (Material m in rennie.materials)
			materials.Add(m);

		foreach (Renderer r in children)
			foreach (Material m in r.materials)
				materials.Add(m);

		foreach (Material m in rennie.materials)
			if (m is ProceduralMaterial)
				procMaterials.Add((ProceduralMaterial)m);

		foreach (Renderer r in children)
			foreach(Material m in r.materials)
				if (m is ProceduralMaterial)
					procMaterials.Add((ProceduralMaterial)m);
	}
	
	#region Highlighting

	public void HighlightOn()
	{
		// Hover is ignored while selected or waiting, so it cannot replace the selection outline
		// or the rebuild tint.
		if (selected || waiting)
			return;

		foreach(Material m in materials)
		{
			m.SetTexture("_OutlineColorCode", highlightTexture);
			m.SetColor("_AddColor", hoverColor);
		}
	}

	public void HighlightOff()
	{
		if (selected || waiting)
			return;

		foreach (Material m in materials)
		{
			m.SetTexture("_OutlineColorCode", null);
			m.SetColor("_AddColor", Color.clear);
		}
	}

	public void SetAsSelected()
	{
		selected = true;

		// While waiting only the flag is set; the selected texture and colour are not applied
		// here.
		if (waiting)
			return;

		foreach (Material m in materials)
		{
			m.SetTexture("_OutlineColorCode", selectedTexture);
			m.SetColor("_AddColor", selectedColor);
		}
	}

	public void Deselect()
	{
		selected = false;
		// selected must be cleared first because HighlightOff returns early while it is set.
		HighlightOff();
	}
	#endregion

	#region Paint Effects
	public void DoChangeDecal(int i)
	{
		_currentDecal = i;
		// During a running rebuild, ReApplyAll restarts it with both current values.
		if (waiting)
		{
			ReApplyAll();
			return;
		}

		foreach (ProceduralMaterial m in procMaterials)
		{
			m.SetProceduralEnum("SelectDecal", _currentDecal);
			m.RebuildTextures();
		}

		// Stopping by name before starting keeps only one WaitForMaterial running.
		StopCoroutine("WaitForMaterial");
		StartCoroutine("WaitForMaterial");
	}

	public void DoChangeEffect(int i)
	{
		_currentEffect = i;

		if (waiting)
		{
			ReApplyAll();
			return;
		}

		foreach (ProceduralMaterial m in procMaterials)
		{
			m.SetProceduralEnum("SelectEffect", _currentEffect);
			m.RebuildTextures();
		}

		StopCoroutine("WaitForMaterial");
		StartCoroutine("WaitForMaterial");
	}

	public void SetFromJSON(Hashtable json)
	{
		string effect = (string)json["effect"];
		string decal = (string)json["decal"];

		int decalStringToInt = 0;
		int effectStringToInt = 0;
		// Both values must parse and a pair of zeros changes nothing, e.g. decal "3" with effect
		// "0" applies decal 3 and effect 0.
		if (int.TryParse(decal, out decalStringToInt) && int.TryParse(effect, out effectStringToInt))
		{
			if(effectStringToInt != 0 || decalStringToInt != 0)
			{
				_currentDecal = decalStringToInt;
				_currentEffect = effectStringToInt;

				ReApplyAll();
			}
		}
	}

	public void ReApplyAll()
	{
		StopCoroutine("WaitForMaterial");
		foreach (ProceduralMaterial pm in procMaterials)
		{
			pm.SetProceduralEnum("SelectEffect", _currentEffect);
			pm.SetProceduralEnum("SelectDecal", _currentDecal);
			pm.RebuildTextures();
		}
		StartCoroutine("WaitForMaterial");
	}

	IEnumerator WaitForMaterial()
	{
		waiting = true;
		Color col = hoverColor; // hover color

		foreach (Material m in materials)
			m.SetColor("_AddColor", col);

		// Checks each procedural material in turn, one frame per check, until it stops processing.
		foreach (ProceduralMaterial m in procMaterials)
			while (m.isProcessing)
				yield return null;

		foreach(Material m in materials)
			m.SetColor("_AddColor", Color.clear);

		waiting = false;
	}
	#endregion
}
