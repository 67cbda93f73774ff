/*
 * Builds a 128 by 128 grid over this object's BoxCollider that marks each point as blocked (1) or
 * open (0) by looking it up on the navigation mesh, then turns the grid into a greyscale texture.
 * Sampling is spread over frames in Start. ready turns true only after both the grid and the
 * texture exist, so readers should wait for it.
 */
using UnityEngine;
using System.Collections;

public class LevelMap : MonoBehaviour {

	public const float MAX_POTENTIAL = 1.0f;
	public const float MIN_POTENTIAL = 0.0f;
	
	public Renderer debugRenderer;

	public Texture2D levelTexture {get; private set;}
	
	Transform trans;
	public BoxCollider box {get;private set;}
	public bool ready {get;private set;}
	
	public int mapLayers;
	
	public float[ , , ] field = new float[128 , 1 , 128];
	
	IEnumerator Start(){
		trans = transform;
		// SampleNavMesh reads trans and box, so both are set before any sampling.
		box = GetComponent<BoxCollider>();
		
		for(int x = 0; x < field.GetLength(0); x++)
		{
			for (int y = 0; y < field.GetLength (1); y++) 
			{
				// Each column along z is split into thirds with a yield after each, e.g. 0–41,
				// 42–83 and 84–127 for 128 cells, so the whole grid takes 384 frames.
				for (int z = 0; z < field.GetLength (2)/3; z++) 
				{
					field [x , y, z] = SampleNavMesh (x, y, z);
				}
				yield return null;
					for (int z = field.GetLength (2)/3; z < field.GetLength (2)/3*2; z++) 
					{
						field [x , y, z] = SampleNavMesh (x, y, z);
					}
				yield return null;
					for (int z = field.GetLength (2)/3*2; z < field.GetLength (2); z++) 
					{
						field [x , y, z] = SampleNavMesh (x, y, z);
					}
				yield return null;
			}
		}
		
		CreateLevelTexture();
		
		ready = true;
		
	}
	
	void CreateLevelTexture(){
		levelTexture = new Texture2D(field.GetLength(0),field.GetLength(2));
		
		Color32[] cols = levelTexture.GetPixels32();
		
		for(int x = 0; x < field.GetLength(0); x++){
			for(int z = 0; z < field.GetLength(2); z++){
				// The field is mirrored on both axes, turning the map 180 degrees in the texture;
				// cols is indexed row by row as z*width + x.
				int rX = (field.GetLength(0)-x-1);
				int rY = (field.GetLength(2)-z-1);
				// Potential 1 gives opaque white and 0 gives transparent black, since the whole
				// colour, alpha included, is scaled.
				cols[z*field.GetLength(0) + x] = (Color32)(Color.white * field[rX,0,rY]);
			}
		}
		
		levelTexture.SetPixels32(cols);
		levelTexture.Apply();
		
		if(debugRenderer != null){
			// Outside play mode the shared material is changed; in play mode material gives this
			// renderer its own copy.
			if(!Application.isPlaying){
				debugRenderer.sharedMaterial.mainTexture = levelTexture;
			} else {
				debugRenderer.material.mainTexture = levelTexture;
			}
		}
	}
	#region Pathfinder Tools
	
	float SampleNavMesh(int x, int y, int z){
		
		// Cell indices become fractions of the box, e.g. x = 64 gives 0.5; the top index 127 maps
		// to 127/128, so the far faces are never sampled.
		Vector3 boxSpacePoint = new Vector3(x/(float)field.GetLength(0),y/(float)field.GetLength(1),z/(float)field.GetLength(2));
		Bounds boxSpaceBounds = new Bounds(box.center,box.size);
		
		Vector3 boxSpaceSamplePoint = boxSpaceBounds.min + Vector3.Scale(boxSpaceBounds.size,boxSpacePoint);
		Vector3 worldSamplePoint = trans.TransformPoint(boxSpaceSamplePoint);
		
		NavigationPolygon polySample = NavigationMesh.FindPolygonForPoint(worldSamplePoint);
		
		// No polygon, or one not accessible for mapLayers, counts as blocked.
		return polySample == null || !polySample.IsAccessibleFor(mapLayers) ?  MAX_POTENTIAL : MIN_POTENTIAL;
	}
	
	
	#endregion
}
