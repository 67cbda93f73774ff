/*
 * Builds a flat grid mesh at start and animates it each frame by summing Gerstner-style wave
 * displacements. Start generates the mesh, attaches a MeshFilter and MeshRenderer, and keeps a
 * copy of the rest vertex positions. Update resets a working buffer from that copy, applies each
 * configured wave in turn, writes the result back to the mesh and recomputes normals. The gizmo
 * methods outline the same unit square in the object's local space, and draw its grid lines when
 * selected.
 */
using System;
using UnityEngine;

public class OceanTest : MonoBehaviour
{
    public Material material;

    private Mesh mesh;

    public int   uSegments = 16;
    public int   vSegments = 16;

    /// <summary>
    /// Update applies the entries in array order; an empty array leaves the mesh flat.
    /// </summary>
    public WaveConfig[] waves = new WaveConfig[0];

    private Vector3[] workingVerts;
    /// <summary>
    /// Undisplaced vertex positions. Each frame starts from these, so wave offsets don't build up
    /// from one frame to the next.
    /// </summary>
    private Vector3[] cachedVerts;

    private void Start()
    {
        this.mesh = GenerateMesh(this.uSegments, this.vSegments);

        var filter = this.gameObject.AddComponent<MeshFilter>();
        filter.sharedMesh = this.mesh;

        var renderer = this.gameObject.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = this.material;

        var vertCount = this.mesh.vertexCount;
        this.workingVerts = new Vector3[vertCount];
        this.cachedVerts = new Vector3[vertCount];
        for (var i = 0; i < vertCount; i++)
        {
            this.cachedVerts[i] = this.mesh.vertices[i];
        }
    }

    private static Mesh GenerateMesh(int uSegments, int vSegments)
    {
        var mesh = new Mesh();

        // One vertex per grid corner: 16 by 16 segments give 17 × 17 = 289 vertices and 16 × 16 ×
        // 6 = 1536 triangle indices.
        var vertCount = (uSegments + 1) * (vSegments + 1);

        var verts     = new Vector3 [vertCount];
        var normals   = new Vector3 [vertCount];
        var tangents  = new Vector4 [vertCount];
        var uvs       = new Vector2 [vertCount];
        var triangles = new int     [uSegments * vSegments * 6];

        // Fill the verts and uvs
        int i = 0, t = 0;

        float uStep = 1f / uSegments;
        float vStep = 1f / vSegments;

        for (int v = 0; v <= vSegments; v++)
        {
            for (int u = 0; u <= uSegments; u++)
            {
                var uv = new Vector2(u * uStep, v * vStep);

                uvs[i] = uv;

                // Maps uv 0..1 onto a unit square centred on the origin in the local XZ plane.
                verts[i] = new Vector3(uv.x - 0.5f, 0, uv.y - 0.5f);

                normals[i] = Vector3.up;

                tangents[i] = new Vector4(0, 0, 1, 1);

                // From the second row on, each vertex closes triangles with the row before it,
                // which is uSegments + 1 indices back. With uSegments = 2, vertex 4 at u = 1, v =
                // 1 adds triangles (1, 3, 4) and (1, 4, 2).
                if (v >= 1)
                {
                    if (u > 0)
                    {
                        triangles[t++] = i - (uSegments + 1);
                        triangles[t++] = i - 1;
                        triangles[t++] = i;
                    }

                    if (u < uSegments)
                    {
                        triangles[t++] = i - (uSegments + 1);
                        triangles[t++] = i;
                        triangles[t++] = i - uSegments;
                    }
                }

                i++;
            }
        }

        mesh.vertices  = verts;
        mesh.normals   = normals;
        mesh.tangents  = tangents;
        mesh.uv        = uvs;
        mesh.triangles = triangles;

        return mesh;
    }

    protected void Update()
    {
        var vertCount = this.mesh.vertexCount;
        for (var i = 0; i < vertCount; i++)
        {
            this.workingVerts[i] = this.cachedVerts[i];
        }

        // Waves stack: each wave reads positions already displaced by earlier waves, so the order
        // of the array affects the result.
        foreach (var wave in this.waves)
        {
            for (var i = 0; i < vertCount; i++)
            {
                var vert = this.workingVerts[i];

                Vector3 offset = CalcWave(new Vector2(vert.x, vert.z), wave.amplitude, wave.wavelength,
                                          wave.speed, wave.sharpness, Time.timeSinceLevelLoad);

                this.workingVerts[i] = vert + offset;
            }
        }

        this.mesh.vertices = this.workingVerts;

        // Normals are rebuilt from the displaced triangles; otherwise the flat up normals set in
        // GenerateMesh would remain.
        this.mesh.RecalculateNormals();
    }

    protected void OnDrawGizmos()
    {
        var color = Color.blue;
        color.a = 0.5f;
        Gizmos.color = color;

        Gizmos.matrix = this.transform.localToWorldMatrix;
        Gizmos.DrawLine(new Vector3(-0.5f, 0, +0.5f), new Vector3(0.5f, 0, +0.5f));
        Gizmos.DrawLine(new Vector3(0.5f, 0, +0.5f), new Vector3(0.5f, 0, -0.5f));
        Gizmos.DrawLine(new Vector3(0.5f, 0, -0.5f), new Vector3(-0.5f, 0, -0.5f));
        Gizmos.DrawLine(new Vector3(-0.5f, 0, -0.5f), new Vector3(-0.5f, 0, +0.5f));
    }

    protected void OnDrawGizmosSelected()
    {
        var lineColor = Color.blue;
        lineColor.a = 0.5f;
        Gizmos.color = lineColor;

        Gizmos.matrix = this.transform.localToWorldMatrix;
        var uStep = 1f / uSegments;
        for (var u = 0; u <= uSegments; u++)
        {
            var uPos  = u * uStep - 0.5f;
            var start = new Vector3(uPos, 0, -0.5f);
            var end   = new Vector3(uPos, 0, +0.5f);
            Gizmos.DrawLine(start, end);
        }

        var vStep = 1f / this.vSegments;
        for (var v = 0; v <= vSegments; v++)
        {
            var vPos  = v * vStep - 0.5f;
            var start = new Vector3(-0.5f, 0, vPos);
            var end   = new Vector3(+0.5f, 0, vPos);
            Gizmos.DrawLine(start, end);
        }
    }

    protected struct WaveData
    {
        public Vector3 offset;
        public Vector3 normal;

        public WaveData(Vector3 offset, Vector3 normal)
        {
            this.offset = offset;
            this.normal = normal;
        }
    }

    [Serializable]
    public class WaveConfig
    {
        public float   wavelength;
        public float   amplitude;
        public Vector2 speed;
        public float   sharpness;
    }

    /// <summary>
    /// Returns the Gerstner wave offset for a rest position. The speed vector D gives both the
    /// direction (normalised) and the phase speed (its length); L is the wavelength and A the
    /// amplitude. The vertical offset is A·sin(phase). The horizontal offset along D is (steepness
    /// / (w·A))·A·cos(phase), which reduces to steepness / w · cos(phase), where w = 2π/L and phase
    /// = w·(D·pos) + |D|·w·time.
    /// </summary>
    protected static Vector3 CalcWave(Vector2 pos, float A, float L, Vector2 D, float steepness, float time)
    {
        float mag = D.magnitude;
        D /= mag;

        var w = 2 * Mathf.PI / L;
        var f = w * A;
        var p = w * D;
        var d = mag * w * time;
        var q = steepness / f;

        var l = Vector2.Dot(p, pos) + d;

        var mult = q * A * Mathf.Cos(l);

        return new Vector3(D.x * mult, A * Mathf.Sin(l), D.y * mult);
    }
}
