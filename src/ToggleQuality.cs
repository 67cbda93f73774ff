/*
 * Pressing O flips between quality levels 0 and 1. Shader LOD is uncapped on level 0 and capped at
 * 301 otherwise.
 */
using UnityEngine;

public class ToggleQuality : MonoBehaviour
{
    void Start()
    {
        Shader.globalMaximumLOD = int.MaxValue;
    }

    void OnGUI()
    {
        if (Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.O)
        {
            // Swaps 0 and 1; the level is read back afterwards.
            QualitySettings.SetQualityLevel(1 - QualitySettings.GetQualityLevel());

            if (QualitySettings.GetQualityLevel() == 0)
            {
                Shader.globalMaximumLOD = int.MaxValue;
            }
            else
            {
                Shader.globalMaximumLOD = 301;
            }
        }
    }
}
