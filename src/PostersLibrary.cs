/*
 * Holds the serialized list of poster items set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class PostersLibrary : MonoBehaviour
{
    public List<PosterItem> posters;
}
