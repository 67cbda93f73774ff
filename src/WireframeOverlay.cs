/*
 * On Start, gives every child mesh a line-rendered copy. For each MeshFilter found, a new child
 * object copies the mesh's vertex data and rebuilds each submesh's triangle indices as edge lines
 * via GetLines, drawn with wireFrameMaterial. The filters are collected before the children are
 * added, so the new wireframe objects are not processed themselves.
 */
using UnityEngine;

public class WireframeOverlay : MonoBehaviour
{
	public Material wireFrameMaterial;

	void Start()
	{
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();

		foreach(MeshFilter filter in meshFilters)
		{
			GameObject go = new GameObject(filter.gameObject.name + " wireframe");
			go.transform.parent = filter.transform;
			// Zero local offset and identity rotation make the copy follow the source exactly.
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		
			MeshFilter newMeshFilter = go.AddComponent<MeshFilter>();
	 
			MeshRenderer newRenderer = go.AddComponent<MeshRenderer>();
			newRenderer.material = wireFrameMaterial;
		
			newMeshFilter.mesh = new Mesh();
			
			//copy original mesh
			newMeshFilter.mesh.vertices = filter.sharedMesh.vertices;
			newMeshFilter.mesh.normals = filter.sharedMesh.normals;
			newMeshFilter.mesh.uv = filter.sharedMesh.uv;
			newMeshFilter.mesh.uv2 = filter.sharedMesh.uv2;
			newMeshFilter.mesh.colors32 = filter.sharedMesh.colors32;
			newMeshFilter.mesh.tangents = filter.sharedMesh.tangents;
			newMeshFilter.mesh.bounds = filter.sharedMesh.bounds;
			newMeshFilter.mesh.subMeshCount = filter.sharedMesh.subMeshCount;
			
			//create line-grid
			for(int i = 0; i < newMeshFilter.mesh.subMeshCount; i++)
			{
				newMeshFilter.mesh.SetIndices(GetLines(filter.sharedMesh.GetIndices(i)), MeshTopology.Lines, i);
			}
		}
	}
	
	
	private int[] GetLines(int[] triangleIndices)
	{
		// Each triangle's 3 indices become 3 edges of 2 indices each, so the output is twice as
		// long; [0,1,2] becomes [0,1,1,2,2,0]. Edges shared by triangles appear twice.
		int[] lineGrid = new int[triangleIndices.Length * 2];
		int index = 0;
		
		for(int i = 0; i < triangleIndices.Length; i += 3)
		{
			//line1 = 1st to 2nd vertex
			lineGrid[index] = triangleIndices[i]; index++;
			lineGrid[index] = triangleIndices[i + 1]; index++;
			
			//line2 = 2nd to 3rd vertex
			lineGrid[index] = triangleIndices[i + 1]; index++;
			lineGrid[index] = triangleIndices[i + 2]; index++;
			
			//line3 = 3rd to 1st vertex
			lineGrid[index] = triangleIndices[i + 2]; index++;
			lineGrid[index] = triangleIndices[i]; index++;
		}
		return lineGrid;
	}
}
