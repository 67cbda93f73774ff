using System;
using UnityEngine;

public static class ExternalFolder {

    static string _www;

    /// <summary>
    /// Built once and cached. The file URL is used in the editor and on OSX and Windows players;
    /// every other platform gets an empty string.
    /// </summary>
    public static string www {
        get {
            if (_www == null) {
                if (Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer) {
                    _www = "file://" + Application.dataPath + "/";
                }
                else {
                    _www = String.Empty;
                }

            }
            return _www;
        }
    }

}
