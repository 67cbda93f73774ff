/*
 * Holds per-level fog, ambient light, bloom and color-correction values and pushes them onto a
 * camera and the global RenderSettings. The component's Apply first swaps the skydome texture if
 * one is set. It then either writes the values at once for standalone missions or starts a
 * coroutine that blends toward them frame by frame. Both paths read the Bloom and
 * ColorCorrectionEffect components from the given camera, so that camera must carry both.
 */
using System.Collections;
using UnityEngine;

public class SettingsScript : MonoBehaviour
{
    [System.Serializable]
    public class Setting
    {
        [System.Serializable]
        public class RenderSetting
        {
            public float fogStart = 0;
            public bool fog = true;
            public Color fogColor = Color.black;
            public float fogEnd = 5000;
            public Color ambientColor = Color.gray;
        }

        [System.Serializable]
        public class BloomSetting
        {
            public float intensity = 0.6f;
            public float threshold = 0.055f;
            public float sampleDistance = 1.07f;
            public Color threshholdColor = Color.white;
        }

        [System.Serializable]
        public class ColorCorrectionSetting
        {
            public Texture2D ramp;
        }

        public RenderSetting renderSettings;
        public BloomSetting bloomSettings;
        public ColorCorrectionSetting colorCorrectionSettings;

        /// <summary>
        /// Copies every value in one step. Fog mode is forced to Linear, the mode that uses the
        /// start and end distances set just above.
        /// </summary>
        public void Apply(Camera c)
        {
            Bloom bloom = c.GetComponent<Bloom>();
            bloom.bloomIntensity = bloomSettings.intensity;
            bloom.bloomThreshhold = bloomSettings.threshold;
            bloom.bloomThreshholdColor = bloomSettings.threshholdColor;
            bloom.sepBlurSpread = bloomSettings.sampleDistance;

            ColorCorrectionEffect ce = c.GetComponent<ColorCorrectionEffect>();
            ce.textureRamp = colorCorrectionSettings.ramp;

            RenderSettings.fog = renderSettings.fog;
            RenderSettings.fogColor = renderSettings.fogColor;
            RenderSettings.fogStartDistance = renderSettings.fogStart;
            RenderSettings.fogEndDistance = renderSettings.fogEnd;
            RenderSettings.ambientLight = renderSettings.ambientColor;
            RenderSettings.fogMode = FogMode.Linear;
        }

        /// <summary>
        /// The ramp texture and the fog on/off flag can't be interpolated, so they switch at once.
        /// The numeric and color values are blended each frame while the timer runs.
        /// </summary>
        public IEnumerator BlendCameraTo(Camera c)
        {
            Bloom bloom = c.GetComponent<Bloom>();
            ColorCorrectionEffect cc = c.GetComponent<ColorCorrectionEffect>();
            cc.textureRamp = colorCorrectionSettings.ramp;

            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fog = renderSettings.fog;

            Timer t = new Timer(1f);
            while (t)
            {
                // Each step lerps from the value already on the camera rather than from a fixed
                // start, so the gap closes faster as progress rises. For example, an intensity of
                // 0.2 heading to 0.6 at progress 0.5 becomes 0.4, and the next step starts from
                // 0.4.
                bloom.bloomThreshholdColor = Color.Lerp(bloom.bloomThreshholdColor, bloomSettings.threshholdColor, t.progress);
                bloom.bloomIntensity = Mathf.Lerp(bloom.bloomIntensity, bloomSettings.intensity, t.progress);
                bloom.bloomThreshhold = Mathf.Lerp(bloom.bloomThreshhold, bloomSettings.threshold, t.progress);
                bloom.sepBlurSpread = Mathf.Lerp(bloom.sepBlurSpread, bloomSettings.sampleDistance, t.progress);

                RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, renderSettings.fogColor, t.progress);
                RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, renderSettings.fogStart, t.progress);
                RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, renderSettings.fogEnd, t.progress);
                RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, renderSettings.ambientColor, t.progress);

                yield return null;
            }
        }
    }

    public Setting levelSettings;
    public Texture2D skyBoxTexture;

    /// <summary>
    /// Replaces the sky texture only when one is assigned, then applies levelSettings either
    /// instantly or as a blend.
    /// </summary>
    protected void Apply(Camera c)
    {
        if (skyBoxTexture != null)
        {
            // Searches the whole hierarchy under this object's root for the Skydome and replaces
            // its material's main texture.
            transform.root.GetComponentInChildren<Skydome>().renderer.material.mainTexture = skyBoxTexture;
        }

        if (LevelInfo.isStandaloneMission)
        {
            levelSettings.Apply(c);
        }
        else
        {
            // The blend runs on this MonoBehaviour because Setting is a plain serializable class
            // with no way to start coroutines itself.
            StartCoroutine(levelSettings.BlendCameraTo(c));
        }
    }
}
