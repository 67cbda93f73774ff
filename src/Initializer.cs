/*
 * Abstract component contract for startup steps run as coroutines; progress defaults to 0 until
 * finished, then 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class Initializer : MonoBehaviour
{
    public abstract IEnumerator Initialize();
    public abstract bool finished { get; }
    public virtual float progress { get { return finished?1f:0f; } }
}
