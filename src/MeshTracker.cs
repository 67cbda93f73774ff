/*
 * Casts a ray against a mesh's triangles on the CPU using arrays from a MeshCacher and returns the
 * nearest hit. The ray is moved into the MeshFilter's local space, each triangle is tested, and
 * the smallest distance is kept. The hit point and normal are then moved back to world space. A
 * hit also carries barycentric coordinates and UV, UV2 and vertex colour interpolated across the
 * triangle. Hit distance stays in local-space units.
 */
using UnityEngine;

public class MeshTracker : MonoBehaviour {
	//This mesh base doesn't really work if the transforms are scaled non-linearly!
	protected const float EPSILON = 0.1f;
	MeshCacher _meshCache;

	/// <summary>
	/// Uses the MeshCacher on this GameObject and adds one if there is none. Assigning a value
	/// replaces it.
	/// </summary>
	public MeshCacher meshCache{
		get{
			if(_meshCache == null ){
				_meshCache = GetComponent<MeshCacher>();
				if(_meshCache == null )
					_meshCache = gameObject.AddComponent<MeshCacher>();
			}
			return _meshCache;
		}
		set{
			this._meshCache = value;
		}
	}

	public bool RaycastOnMesh(Ray r, MeshFilter filter, out HitInfo hit){
		//First transform ray to local space
		Transform t = filter.transform;
		r.direction = t.InverseTransformDirection (r.direction);
		r.origin = t.InverseTransformPoint (r.origin);

		Vector3[] vertices = meshCache.Vertices (filter.sharedMesh);
		Vector2[] uvs = meshCache.UV (filter.sharedMesh);
		Vector2[] uvs2 = meshCache.UV2 (filter.sharedMesh);
		Color[] vertexCols = meshCache.Colors (filter.sharedMesh);
		Vector3[] normals = meshCache.Normals (filter.sharedMesh);
		int[] triangles = meshCache.Triangles (filter.sharedMesh);

		hit = new HitInfo();
		// Infinity marks "no hit yet". Any accepted triangle closer than the current best replaces
		// it.
		hit.distance = Mathf.Infinity;
		for(int tB = 0; tB < triangles.Length; tB += 3){
			HitInfo h;
			if(GetTriangleLocation(r, vertices, triangles, normals, uvs, uvs2, vertexCols, tB, out h))
				if(h.distance < hit.distance)
					hit = h;
		}

		// Only point and normal go back to world space; uv, colour and distance stay as computed.
		bool success = hit.distance != Mathf.Infinity;
		if (success)
			hit.TransformAll (t);
		return success;
	}

	public struct HitInfo{
		public HitInfo(Vector2 barycenter, Vector2 uv, Vector2 uv2, Color vcol, Vector3 point, Vector3 normal, float distance) {
			this.barycenter = barycenter;
			this.uv = uv;
			this.uv2 = uv2;
			this.vertexColor = vcol;
			this.point = point;
			this.normal = normal;
			this.distance = distance;
		}

		public Vector2 barycenter { get; internal set; }
		public Vector2 uv { get; internal set; }
		public Vector2 uv2 { get; internal set; }
		public Color vertexColor { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }

		internal void TransformAll(Transform t){
			this.point = t.TransformPoint (this.point);
			this.normal = t.TransformDirection (this.normal);
		}
	}

	/// <summary>
	/// Tests the triangle starting at index tBase in triangles. On success it fills hit with the
	/// local-space point, distance, barycenter, averaged normal, and interpolated UV, UV2 and
	/// vertex colour.
	/// </summary>
	private bool GetTriangleLocation(Ray r, Vector3[] vertices, int[] triangles, Vector3[] normals, Vector2[] uv, Vector2[] uv2, Color[] cols, int tBase, out HitInfo hit){
		Vector3 vert0 = vertices[triangles[tBase]];
		Vector3 vert1 = vertices[triangles[tBase + 1]];
		Vector3 vert2 = vertices[triangles[tBase + 2]];
		
		hit = new HitInfo ();
		
		// The vertices are passed in reversed order, so the plane normal points opposite the
		// vert0, vert1, vert2 winding. Only triangles whose reversed normal points along the ray
		// are tested. Plane.Raycast also rejects a plane that is parallel to the ray or behind its
		// origin.
		Plane ray_plane = new Plane(vert0, vert2, vert1);
		if(Vector3.Dot(r.direction, ray_plane.normal) > 0){	//If not, the triangle is culled
				float enter;
				if(!ray_plane.Raycast(r, out enter))
					return false;
				hit.distance = enter;
				hit.point = r.GetPoint(hit.distance);
				
				// The barycenter solves point = vert0 + x * (vert2 - vert0) + y * (vert1 - vert0).
				// A hit exactly at vert2 gives (1, 0), and at vert1 gives (0, 1).
				Vector3 v0 = vert2 - vert0;
				Vector3 v1 = vert1 - vert0;
				Vector3 q = hit.point - vert0;
				
				//Precalculated barycenter stuff
				float d00 = Vector3.Dot(v0, v0);
				float d01 = Vector3.Dot(v0, v1);
				float d02 = Vector3.Dot(v0, q);
				float d11 = Vector3.Dot(v1, v1);
				float d12 = Vector3.Dot(v1, q);
				float invDenom = 1.0f/(d00 * d11 - d01 * d01);
				hit.barycenter = new Vector2((d11 * d02 - d01 * d12) * invDenom,(d00 * d12 - d01 * d02) * invDenom);
				
				// EPSILON widens the triangle by 0.1 in barycentric units, so points just past an
				// edge still count. Overlapping neighbours are resolved by the distance comparison
				// in RaycastOnMesh.
				if(hit.barycenter.x >= -EPSILON && hit.barycenter.y >= -EPSILON && hit.barycenter.x + hit.barycenter.y < 1 + EPSILON){
					//HIT!
					
					Vector3 normal0 = normals[triangles[tBase]];
					Vector3 normal1 = normals[triangles[tBase+1]];
					Vector3 normal2 = normals[triangles[tBase+2]];
					// The normal is the plain average of the three vertex normals. It is not
					// weighted by the barycenter or normalized.
					hit.normal = (normal0 + normal1 + normal2)/3;
					
					Vector2 uv0 = uv[triangles[tBase]];
					Vector2 uv1 = uv[triangles[tBase+1]] - uv0;
					Vector2 uv2_ = uv[triangles[tBase+2]] - uv0;
					// The same weights as the point are used. At barycenter (1, 0) this yields
					// exactly the UV of vert2.
					hit.uv = uv0 + hit.barycenter.x * uv2_ + hit.barycenter.y * uv1;
					
					//BarycenterUV2 is now the primary UV, as we will use it for our LightMapping and texture atlas on interactive lightmapped objects!
					if(uv2 != null && uv2.Length > 0){
						// When the mesh has no UV2 or no colours, those fields keep their zero
						// defaults.
						Vector2 uv2_0 = uv2[triangles[tBase]];
						Vector2 uv2_1 = uv2[triangles[tBase+1]] - uv2_0;
						Vector2 uv2_2 = uv2[triangles[tBase+2]] - uv2_0;
						hit.uv2 = uv2_0 + hit.barycenter.x * uv2_2 + hit.barycenter.y * uv2_1;
					}
					
					// DestructionMask reads its paint UV from the vertex colours.
					if(cols != null && cols.Length > 0){
						Color c0 = cols[triangles[tBase]];
						Color c1 = cols[triangles[tBase+1]] - c0;
						Color c2 = cols[triangles[tBase+2]] - c0;
						hit.vertexColor = c0 + hit.barycenter.x * c2 + hit.barycenter.y * c1;
					}
					return true;
				}
			}
		return false;
	}
}
