/*
 * Draws ribbon trails between two transforms as GL quads. While on, LateUpdate feeds a point pair
 * each frame to the newest TrailMesh. The mesh fills the gap since the last frame with Bezier
 * samples and caps its vertex list. StopTrail fades the newest mesh, then removes the oldest one.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WeaponTrailRenderer : MonoBehaviour
{
    public string cameraTag = "MainCamera";
    public bool on = true;
    public int length = 20;
    public int quadsPerFrame = 10;
    public float fadeTime = 1.0f;

    private VelocityTracker velocityA;
    private VelocityTracker velocityB;
    //axis points
    public Transform pointA;
    public Transform pointB;

    public Transform reference;
    public Material material;

    private LinkedList<TrailMesh> trail = new LinkedList<WeaponTrailRenderer.TrailMesh>();

    public bool empty { get { return trail.Count == 0; } }

    void Start()
    {
		if (on)
			StartTrail();

		this.velocityA = new VelocityTracker(pointA);
		this.velocityB = new VelocityTracker(pointB);
    }

    public void StartTrail()
    {
		this.trail.AddLast(new TrailMesh(length, quadsPerFrame));
        on = true;
    }

    public void StopTrail()
    {
        if (trail.Count > 0)
        {
			StartCoroutine("Fade", trail.Last.Value);
        }
        on = false;
    }

    IEnumerator Fade(TrailMesh t)
    {
        Timer timer = new Timer(fadeTime);
        while ((bool)timer)
        {
            // Alpha falls linearly from 1 to 0 over fadeTime.
            t.fadeColor.a = 1 - timer.progress;
            yield return null;
        }

        trail.RemoveFirst();
    }

    void OnRenderObject()
    {
        GL.PushMatrix();

        if(reference)
        {
			// Vertices are stored relative to reference, so adding its position back places them;
			// reference rotation is ignored.
			GL.MultMatrix(Matrix4x4.TRS(this.reference.position, Quaternion.identity, Vector3.one));
        }

        for (int i = 0; i < material.passCount; ++i)
        {
            material.SetPass(i);

			foreach (var t in this.trail)
            {
				if (t.vertices.Count < 4)
					continue;

				GL.Begin(GL.QUADS);

				float xco = 0.0f;
				// V advances by one over the pair count per quad: 10 vertices give 5 pairs, dif
				// 0.2, and 4 quads spanning 0 to 0.8.
				float dif = 1.0f / (t.vertices.Count / 2.0f);

				GL.Color(t.fadeColor);

				// Steps over a/b pairs two nodes at a time, joining each pair to the next;
				// AddVertex keeps the count even.
				for (var cur = t.vertices.First; cur.Next.Next != null; cur = cur.Next.Next)
				{
					GL.TexCoord(new Vector2(0f, xco));
					GL.Vertex(cur.Value);
					GL.TexCoord(new Vector2(1f, xco));
					GL.Vertex(cur.Next.Value);

					xco += dif;

					GL.TexCoord(new Vector2(1f, xco));
					GL.Vertex(cur.Next.Next.Next.Value);
					GL.TexCoord(new Vector2(0f, xco));
					GL.Vertex(cur.Next.Next.Value);
				}

				GL.End();
            }
        }

        GL.PopMatrix();
    }

    void LateUpdate()
    {
        if (on && this.trail.Count > 0)
        {
            Vector3 refer = Vector3.zero;
            if ((bool)this.reference)
                refer = this.reference.position;
            if (pointB != null)
                this.trail.Last.Value.AddPoint(this.pointA.position - refer, this.velocityA.velocity.normalized, this.pointB.position - refer, this.velocityB.velocity.normalized, Color.white);
        }
    }

    internal class TrailMesh
    {
        public LinkedList<Vector3> vertices;

		public Point last;

        public float lastTime = -100f;
        public Color fadeColor = Color.white;

        private int max;
        private int quadsPerFrame;

        public TrailMesh(int maxTrailQuads, int quads)
        {
            maxTrailQuads++; //+1 for endpoints of patches
            vertices = new LinkedList<Vector3>();
            // The vertex cap grows as time slows: length 20 becomes 21, and at timeScale 0.5 the
            // cap is 42. timeScale is floored at 0.1.
            max = Mathf.RoundToInt(maxTrailQuads / Mathf.Max(Time.timeScale, 0.1f));
            quadsPerFrame = quads;
        }

        public void Clear()
        {
            vertices.Clear();
        }

        void AddVertex(Vector3 a, Vector3 b)
        {
            // At the cap, drops the oldest pair first, keeping the count even.
            if (vertices.Count >= max)
            {
                vertices.RemoveFirst();
                vertices.RemoveFirst();
            }

            vertices.AddLast(a);
            vertices.AddLast(b);
        }
        
        public void AddPoint(Vector3 a, Vector3 ta, Vector3 b, Vector3 tb, Color c)
        {
            if (last != null)
            {
                // Control points sit 30% of the moved distance along each end's direction, so the
                // curve leaves the old point and enters the new one along their tangents.
                float offset = (last.a - a).magnitude * 0.3f;
                float offset2 = (last.b - b).magnitude * 0.3f;

                Bezier ba = new Bezier(last.a, last.a + offset * last.ta, a - offset * ta, a);
                Bezier bb = new Bezier(last.b, last.b + offset2 * last.tb, b - offset2 * tb, b);

				float q = quadsPerFrame;

                // Samples q points with t from 0 to 1 inclusive. For q 10 the steps are 1/9, and
                // the first sample repeats the previous end point.
                for (float i = 0; i < q; i++)
                {
                    this.AddVertex(ba.Evaluate(i / (q - 1f)), bb.Evaluate(i / (q - 1f)));
                }
            }
			// The first call only records the point, so nothing is drawn until a later frame adds
			// points.
			last = new Point(a, ta, b, tb);
        }

		internal class Point
		{
			public Vector3 a, b, ta, tb;

			public Point(Vector3 av, Vector3 tav, Vector3 bv, Vector3 tbv)
			{
				this.a = av;
				this.b = bv;
				this.ta = tav;
				this.tb = tbv;
			}
		}
    }
}
