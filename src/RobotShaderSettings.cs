/*
 * Collects procedural materials from subscribed renderers and hooks their generated mask and gloss
 * textures into shader slots. Update pushes the colour and shine fields into every collected
 * material each frame, so field changes show without resubscribing. SetFromJSON fills the colours
 * from a "material" table.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RobotShaderSettings : MonoBehaviour
{
	public Color rim = Color.white;
	public float rimPow = 5f;
	public Color specular1;
	public float specular2HueShift 	= 15.0f;
	/// <summary>
	/// Derived from primary: brightness is capped at 0.4 and hue is moved by specular2HueShift
	/// degrees. For example, a hue of 0.5 with the default 15 becomes about 0.542.
	/// </summary>
	private Color specular2 { get{
			HSBAColor c = new HSBAColor(primary);
			c.brightness = Mathf.Min(c.brightness, 0.4f);
			c.hue += specular2HueShift/360f;
			return c.ToRGB();
		}
	}

	public Color reflectionColor;

	public Color primary;
	public Color secondary;
	public Color decal;


	public float shininess1;
	public float shininess2;

	private List<ProceduralMaterial> materials = new List<ProceduralMaterial>();

	int current = 0;

	/// <summary>
	/// When set, every child renderer present at Awake is subscribed.
	/// </summary>
	public bool autoGenerate = false;
	void Awake()
	{
		if(autoGenerate)
			foreach(var robotPart in GetComponentsInChildren<Renderer>())
			{
				Subscribe(robotPart);
			}
	}

	public void Subscribe(Renderer r)
	{
		// Renderer.materials gives this renderer's own material instances. Non-procedural
		// materials are skipped, and each material is added only once.
		foreach(var material in r.materials)
		{
			if(!(material is ProceduralMaterial))
				continue;

			var proceduralMaterial = material as ProceduralMaterial;
			if(materials.Contains(proceduralMaterial))
				continue;
			else
				materials.Add(proceduralMaterial);

			var generatedTextures = proceduralMaterial.GetGeneratedTextures();
			foreach(var texture in generatedTextures)
			{
				if(texture.name.Contains("ColorMask"))
				{
					proceduralMaterial.SetTexture("_MaskTex", texture);
				}
				if(texture.name.Contains("SpecularReflection"))
				{
					proceduralMaterial.SetTexture("_GlossReflectShine", texture);
				}
			}

			//make sure the shader settings are set properly first
			UpdateMaterial(proceduralMaterial);
		}
	}

	static Dictionary<string, int> tg;

	public void Unsubscribe(Renderer r)
	{
	}

	public void ToJSON(StringBuilder s)
	{
		s.Append("\"material\":\n");
	}

	void UpdateMaterial(ProceduralMaterial p)
	{
		p.SetColor("_SpecColor", specular1);
		p.SetColor("_SpecColor2", specular2);
		p.SetColor("_ReflectColor", reflectionColor);
		p.SetColor("_PrimaryColor", primary);
		p.SetColor("_SecondaryColor", secondary);
		p.SetColor("_DecalColor", decal);
		p.SetColor("_RimColor", rim);
		p.SetFloat("_RimPower", rimPow);
		p.SetFloat("_Shininess", shininess1);
		p.SetFloat("_Shininess2", shininess2);
	}

	/// <summary>
	/// Only the listed keys are read, each as a colour string. Other keys leave the fields
	/// unchanged, and rimPow and the shininess values are never set here. Returns null, so yielding
	/// on it waits one frame.
	/// </summary>
	public Coroutine SetFromJSON(Hashtable json, RobotHandle robot)
	{
		Hashtable material = (Hashtable)json["material"];
		foreach(DictionaryEntry setting in material)
		{
			switch((string)setting.Key)
			{
			case "primary":
				primary = Imaging.ParseColorBytes((string)setting.Value);
				break;
			case "secondary":
				secondary = Imaging.ParseColorBytes((string)setting.Value);
				break;
			case "decal":
				decal = Imaging.ParseColorBytes((string)setting.Value);
				break;
			case "reflect":
				reflectionColor = Imaging.ParseColorBytes((string)setting.Value);
				break;
			case "rim":
				rim = Imaging.ParseColorBytes((string)setting.Value);
				break;
			case "specular":
				specular1 = Imaging.ParseColorBytes((string)setting.Value);
				break;
			}	
		}
		return null;
	}
		
	void Update()
	{
		foreach(ProceduralMaterial p in materials)
		{
			UpdateMaterial(p);
		}
	}

	void OnDestroy()
	{
		//release the generated mask textures to free memory
		foreach(ProceduralMaterial p in materials)
		{
			p.SetTexture("_MaskTex", null);
		}
	}

	public void SetAllMasks(Texture2D tex)
	{
		foreach(ProceduralMaterial p in materials)
		{
			// Only materials whose shader has the outline property receive the texture.
			if(p.HasProperty("_OutlineColorCode"))
				p.SetTexture("_OutlineColorCode", tex);
		}
	}
}
