/*
 * Unity component holding a public list of EffectItem entries, and nothing else.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EffectsLibrary : MonoBehaviour {
    //Effect library

    public List<EffectItem> effects;
}
