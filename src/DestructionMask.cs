using UnityEngine;

/// <summary>
/// Paints impact marks into a per-instance alpha mask on every material that has _MaskTex, and
/// shows the debris objects after the first hit.
/// </summary>
public class DestructionMask : MonoBehaviour {
	public const string MASK_PROPERTY = "_MaskTex";
	public const string ILLUM_POWER_PROPERTY = "_IllumPower";
	public const int MASK_WIDTH = 128;
	public const int MASK_HEIGHT = 128;
	
	public Texture2D impactBrush;
	public MeshTracker caster;
	public MeshFilter filter;
	public Renderer[] affectedRenderers;
	public float brushScale = 1f;
	public float brushScaleRandomFactor = 0.5f;
	public GameObject[] damagedParts = new GameObject[0];
	
	public Texture2D maskTexture {get; private set;}
	public bool hit {get; private set;}

	void Awake(){
		// hit is still false here, so all debris objects start hidden.
		SetDebris (hit);
	}

	public void SetDebris(bool visible){
		foreach (GameObject o in damagedParts)
			o.SetActive (visible);
	}

	/// <summary>
	/// A ray that misses the mesh changes nothing. A hit paints every affected material at the
	/// hit's vertex colour blue and alpha, which serve as the mask UV.
	/// </summary>
	public void Hit(Ray ray){
		//Ok, first, lets find out where the ray hits our mesh:
		MeshTracker.HitInfo hit;
		if (!caster.RaycastOnMesh (ray, filter, out hit))	//Not a hit
			return;

		//Or we have a hit! let's find the affected mesh and draw our decal!
		foreach (Renderer renderer in affectedRenderers)
			foreach (Material mat in renderer.materials){
				if(mat.HasProperty(MASK_PROPERTY)){	//We dont want to use the shared material, as it will destroy all our other instances...
					
					// Only the first material without a mask creates the texture. Later materials
					// reuse the same maskTexture, so one paint lands on all of them.
					if(mat.GetTexture(MASK_PROPERTY) == null){
						//This is the first frame we paint - lets emulate the normal behaviour of live paint, which fills the mask initially
						if(maskTexture == null)
							maskTexture = CreateMaskTexture(MASK_WIDTH, MASK_HEIGHT);	//Create a paintable version of our mask
						mat.SetTexture(MASK_PROPERTY, maskTexture);
					}
						
					Vector2 maskTexPainting = new Vector2(hit.vertexColor.b, hit.vertexColor.a);
					// Scale varies by up to half the random factor either way. With the defaults 1
					// and 0.5 it lies between 0.75 and 1.25.
					MaskPaintCommand c = new MaskPaintCommand(maskTexture, impactBrush, maskTexPainting, Vector2.one * (this.brushScale + Random.Range(-this.brushScaleRandomFactor/2f, this.brushScaleRandomFactor/2f)));	//Lets paint from the mask UV
					c.Execute ();
				}
		}
		if(!this.hit){
			this.hit = true;
			SetDebris (true);
		}
	}

	/// <summary>
	/// Puts the shared ruin mask on every material that has no mask yet, darkens illumination and
	/// shows the debris.
	/// </summary>
	public void WipeMask()
	{
		// One offset per call, so all materials of this object shift by the same amount.
		Vector4 rndOffset = new Vector4 (Random.value, Random.value, 0, 0);	//Random shift constant
		foreach (Renderer renderer in affectedRenderers)
			foreach (Material mat in renderer.materials){
				if(mat.HasProperty(MASK_PROPERTY)){	//We dont want to use the shared material, as it will destroy all our other instances...
					
					if(mat.GetTexture(MASK_PROPERTY) == null){
						if(maskTexture == null)
							maskTexture = RuinAllBuildings.maskTexture;	//Use the shared ruin mask
						mat.SetVector("_Offset", rndOffset);	//Offset all our buildings uniformly
						mat.SetTexture(MASK_PROPERTY, maskTexture);
					}
					if(mat.HasProperty(ILLUM_POWER_PROPERTY))
						mat.SetFloat(ILLUM_POWER_PROPERTY, -0.46f);
				}
			}
		SetDebris (true);
	}
	
	protected static Texture2D CreateMaskTexture(int width, int height){
		return CreateMaskTexture (width, height, Color.white);
	}
	
	protected static Texture2D CreateMaskTexture(int width, int height, Color c){
		// Alpha8 with mipmaps and Repeat wrap. Repeat makes PaintCommand carry edge strokes over
		// to the opposite side.
		Texture2D maskTexture = new Texture2D(width, height, TextureFormat.Alpha8, true);
		maskTexture.wrapMode = TextureWrapMode.Repeat;
		
		int px = maskTexture.width * maskTexture.height;
		Color[] cols = new Color[px];
		for(int i = 0; i < px; i++)
			cols[i] = c;
		
		maskTexture.SetPixels(cols);
		maskTexture.Apply();
		return maskTexture;
	}
}
