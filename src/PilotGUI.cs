/*
 * Draws the pilot panel: a scrolling connection wave, two heart monitors over their backgrounds,
 * and the pilots' camera views. Everything is faded by alpha, and setting alpha also writes the
 * tint alpha on each pilot renderer's material. Each heart monitor reveals its wave texture from
 * left to right at its own speed. When it wraps, it jumps to a random horizontal offset.
 */
using UnityEngine;

public class PilotGUI : MonoBehaviour, IFadable
{
	private const float CONNECTION_WAVE_SPEED = 5f;

	float _alpha = 0f;

	public Renderer[] pilots;
	public Camera[] cameras;
	public Material waveMat;
	public Texture2D heartWaveTex, heartWaveBackground;
	public Shader heartShader;
	public Color waveMonitorColor;

	private class HeartMonitor
	{
		readonly string element;
		readonly float speed;

		Material mat;
		float progress;

		public HeartMonitor(string element, Texture2D texture, float speed, Shader shader)
		{
			this.element = element;
			this.speed = speed;

			this.mat = new Material(shader);
			mat.SetTexture("_MainTex", texture);

			SetRandomPos();
		}

		void SetRandomPos()
		{
			mat.SetTextureOffset("_MainTex", new Vector2(Random.value, 0));
		}

		public void Draw()
		{
			// Progress only advances on Repaint, because OnGUI runs several times per frame and
			// would otherwise speed up the wave.
			if(Event.current.type == EventType.Repaint)
				progress += Time.deltaTime * speed;

			if(progress > 1f)
			{
				// Modulo keeps the overshoot, so 1.05 becomes 0.05 and not 0.
				progress = progress % 1f;
				SetRandomPos();
			}

			Rect rect = Master2D.Rectangle(element);
			// The drawn width grows with progress. At speed 0.3 the wave reaches full width after
			// about 3.3 seconds.
			Rect sourceRect = new Rect(rect.x, rect.y, rect.width * progress, rect.height);
			
			GUIUtils.Draw(sourceRect, new Vector2(rect.width, rect.height), mat);
		}
	}

	HeartMonitor[] monitors;

	void Start()
	{
		monitors = new[]
		{
			new HeartMonitor("PILOT_A_HEART", heartWaveTex, .3f, heartShader),
			new HeartMonitor("PILOT_B_HEART", heartWaveTex, .2f, heartShader)
		};
	}

	public float alpha
	{
		get	{	return _alpha;	}
		set
		{
			_alpha = value;

			foreach(Renderer r in pilots)
			{
				Color c = r.material.GetColor("_TintColor");
				c.a = value;
				r.material.SetColor("_TintColor", c);
			}
		}
	}

	void Update()
	{
		// The offset counts down from 1 and wraps over the highlight's x tiling plus 0.5. With
		// tiling 1, it wraps every 1.5 units, which is every 0.3 seconds at speed 5.
		waveMat.SetTextureOffset("_HighLight", Vector2.right * (1 - Time.time * CONNECTION_WAVE_SPEED % (waveMat.GetTextureScale("_HighLight").x + .5f)));
	}

	void OnGUI()
	{
		if(alpha == 0)
			return;

		GUI.color = new Color(1, 1, 1, alpha);

		GUIUtils.Draw(Master2D.Rectangle("PILOT_CONNECTION"), waveMat);

		GUI.DrawTexture(Master2D.Rectangle("PILOT_A_HEART_BACKGROUND"), heartWaveBackground);
		GUI.DrawTexture(Master2D.Rectangle("PILOT_B_HEART_BACKGROUND"), heartWaveBackground);

		// There is no event-type check before this loop, so each camera renders on every GUI
		// event, not only on Repaint.
		foreach(var c in cameras)
			c.Render();

		GUI.color = new Color(waveMonitorColor.r, waveMonitorColor.g, waveMonitorColor.b, alpha);

		foreach(var monitor in monitors)
			monitor.Draw();
	}
}
