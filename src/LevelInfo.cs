/*
 * Classifies the loaded scene by name; a standalone mission is any scene other than MysticalSpace
 * and Shatterdome.
 */
using UnityEngine;

public static class LevelInfo {

    public const string mysticalSpace = "MysticalSpace";
    public const string shatterdome = "Shatterdome";

    public static bool isStandaloneMission {
        get { return !isMysticalSpace && !isShatterdome; }
    }
    public static bool isMysticalSpace {
        get { return Application.loadedLevelName == mysticalSpace; }
    }
    public static bool isShatterdome{
        get { return Application.loadedLevelName == shatterdome; }
    }
}
