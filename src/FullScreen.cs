/*
 * Toggles the game between a fixed 950x500 window and full screen at the last listed resolution,
 * and announces the change through GameEvents. The screen's resolution list is read once, on the
 * first toggle, and cached in static fields. Each toggle then runs as a coroutine that dispatches
 * a start event, switches the mode a frame later and dispatches a stop event one frame after that.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public static class FullScreen
{
    // Static
    // ------
    private static Resolution[] resolutions;
    private static Resolution nativeResolution;
    private static Resolution fullScreenResolution;
    private static Resolution maxResolution;
    private static Resolution windowedResolution;

    // Static Functions
    // ----------------
    private static void GetResolutions()
    {
        resolutions = Screen.resolutions;
        // The last entry of Screen.resolutions is taken as native; an empty array makes this index
        // throw.
        nativeResolution = resolutions[resolutions.Length - 1];
        maxResolution = nativeResolution;
        windowedResolution = default(Resolution);
        windowedResolution.width = 950;
        windowedResolution.height = 500;

        StringBuilder sb = new StringBuilder("Resolutions acquired:\n");
        for (int i = 0; i < resolutions.Length; ++i)
        {
            Resolution res = resolutions[i];
            sb.Append("Resolution[").Append(i).Append("] = (").Append(res.width).Append("x").Append(res.height).Append(")\n");
            // maxResolution is the last entry and passes its own test, so after the loop
            // fullScreenResolution always equals that last entry.
            if (res.width <= maxResolution.width && res.height <= maxResolution.height)
            {
                fullScreenResolution = res;
            }
        }
        sb.Append("FullScreen Resolution = (").Append(fullScreenResolution.width).Append("x").Append(fullScreenResolution.height).Append(")");
        Debug.Log(sb.ToString());

    }

    public static Coroutine ToggleFullScreen()
    {
        if (resolutions == null) GetResolutions();
        return Coroutines.Run(ToggleFullscreenImpl());
    }

    private static IEnumerator ToggleFullscreenImpl()
    {

        ScreenEvent evt;
        if (Screen.fullScreen) // If Full Screen --> Windowed
        {
            evt = new ScreenEvent(windowedResolution.width, windowedResolution.height, false);
        }
        else // If Windowed --> Full Screen
        {
            evt = new ScreenEvent(fullScreenResolution.width, fullScreenResolution.height, true);
        }
        GameEvents.DispatchFullScreenEventStart(evt);
        yield return null;
        // The mode is read again after the frame, so the resolution applied follows
        // Screen.fullScreen at this point rather than the choice that built evt.
        if (Screen.fullScreen) // If Full Screen --> Windowed
        {
            Screen.SetResolution(windowedResolution.width, windowedResolution.height, false);
        }
        else // If Windowed --> Full Screen
        {
            Screen.SetResolution(fullScreenResolution.width, fullScreenResolution.height, true);
        }
        yield return null;
        GameEvents.DispatchFullScreenEventStop(evt);
    }
}
