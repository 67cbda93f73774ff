/*
 * Caches the vertex, triangle, UV, colour and normal arrays of meshes, keyed by Mesh. Every
 * MeshCacher accessor registers an unknown mesh on demand and then returns the entry's cached
 * array. Touch marks a mesh as changed, so that the next read of any array re-reads all six from
 * the mesh, once per touch.
 */
using UnityEngine;
using System.Collections.Generic;

class MeshEntry {
	Mesh mesh;
	Vector3[] _vertices;
	Vector3[] _normals;
	Vector2[] _uv; Vector2[] _uv2;
	Color[] _cols;
	int[] _triangles;

	/// <summary>
	/// These hold frame numbers. The entry is dirty when its last Touch is later than its last
	/// CheckOut.
	/// </summary>
	int lastUpdate = -1;
	int lastCheckOut = -10;

	/// <summary>
	/// Touch and then CheckOut both record the current frame, so a new entry starts clean with all
	/// arrays already read.
	/// </summary>
	public MeshEntry (Mesh m){
		this.mesh = m;
		Touch ();
		CheckOut ();
	}

	internal bool dirty{
		get{
			return lastUpdate > lastCheckOut;
		}
	}
	
	internal Vector3[] vertices{
		get{
			// The same cached array is returned to every caller until the next CheckOut.
			if(_vertices == null || dirty)
				CheckOut();
			return _vertices;
		}
	}
	
	internal Vector3[] normals{
		get{
			if(_normals == null || dirty)
				CheckOut();
			return _normals;
		}
	}
	internal Vector2[] uv{
		get{
			if(_uv == null || dirty)
				CheckOut();
			return _uv;
		}
	}
	internal Vector2[] uv2{
		get{
			if(_uv2 == null || dirty)
				CheckOut();
			return _uv2;
		}
	}
	internal Color[] cols{
		get{
			if(_cols == null || dirty)
				CheckOut();
			return _cols;
		}
	}
	internal int[] triangles{
		get{
			if(_triangles == null || dirty)
				CheckOut();
			return _triangles;
		}
	}

	/// <summary>
	/// Reads all six arrays together, so a single dirty check refreshes every property.
	/// </summary>
	void CheckOut(){
		this._vertices = mesh.vertices;
		this._triangles = mesh.triangles;
		this._uv = mesh.uv;
		this._uv2 = mesh.uv2;
		this._cols = mesh.colors;
		this._normals = mesh.normals;
		lastCheckOut = Time.frameCount;
	}

	public void Touch(){
		// Suppose frame 50 read the arrays and then Touch runs in frame 50. lastCheckOut drops to
		// 49 while lastUpdate is 50, so the entry is dirty and the next read re-copies.
		if(lastCheckOut == Time.frameCount)
			lastCheckOut--;			//We possibly are on the same frame... if so, we need to set a lower value
		lastUpdate = Time.frameCount;
	}
}

public class MeshCacher : MonoBehaviour {
	Dictionary<Mesh, MeshEntry> meshes = new Dictionary<Mesh, MeshEntry>();

	public void RegisterMesh(Mesh m){
		if(!meshes.ContainsKey(m))
			meshes.Add(m, new MeshEntry(m));
	}

	/// <summary>
	/// A mesh touched before registration is read in the constructor and then marked dirty, so its
	/// next read copies the arrays again.
	/// </summary>
	public void Touch(Mesh m){
		if (!meshes.ContainsKey (m))
			RegisterMesh (m);
		meshes [m].Touch ();
	}

	public Vector3[] Vertices(Mesh m){
		if (!meshes.ContainsKey (m))
			RegisterMesh (m);
		return meshes [m].vertices;
	}

	public Vector2[] UV(Mesh m){
		if (!meshes.ContainsKey (m))
			RegisterMesh (m);
		return meshes [m].uv;
	}

	public Vector2[] UV2(Mesh m){
		if (!meshes.ContainsKey (m))
			RegisterMesh (m);
		return meshes [m].uv2;
	}

	public Color[] Colors(Mesh m){
		if (!meshes.ContainsKey (m))
			RegisterMesh (m);
		return meshes [m].cols;
	}

	public Vector3[] Normals(Mesh m){
		if (!meshes.ContainsKey (m))
			RegisterMesh (m);
		return meshes [m].normals;
	}

	public int[] Triangles(Mesh m){
		if (!meshes.ContainsKey (m))
			RegisterMesh (m);
		return meshes [m].triangles;
	}
}
