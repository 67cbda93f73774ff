/*
 * Runs a list of Initializer components one after another at scene start and publishes a 0 to 1
 * progress value while they run. Initialize adds one step's share after each finishes, and
 * UpdateProgress adds the running step's own fraction every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelInitialization : MonoBehaviour
{
    public List<Initializer> initializers;

    public static LevelInitialization instance;
    private bool ready;
    private float internalProgress;
    private Initializer current;

    [HideInInspector] public float progress;

    private void Awake()
    {
        Debug.Log("AWAKE LEVEL INIT");
        // Initialize is started first and sets current before its first yield, so UpdateProgress
        // finds it set when the list is not empty.
        StartCoroutine("Initialize");
        StartCoroutine("UpdateProgress");
    }

    IEnumerator Initialize()
    {
        Debug.Log("BEGIN INIT");
        internalProgress = 0;
        instance = this;

        foreach (Initializer init in initializers)
        {
            Debug.Log(init.gameObject.name + " " + init.GetType().Name + " start!");
            current = init;

            yield return StartCoroutine(init.Initialize());

            Debug.Log(init.gameObject.name + " " + init.GetType().Name + " done!");
            yield return null;

            internalProgress += 1f / initializers.Count;
        }

        ready = true;
    }

    IEnumerator UpdateProgress()
    {
        while (!ready)
        {
            // With 4 initializers, two done and the third at 0.5: 0.5 + 0.25 * 0.5 = 0.625.
            progress = internalProgress + 1f / initializers.Count * current.progress;
            yield return null;
        }
        progress = 1f;
    }

    public static Coroutine WaitUntilReady()
    {
        if (instance != null)
            return instance.StartCoroutine(instance.Wait());

        return null;
    }

    IEnumerator Wait()
    {
        while (!ready)
            yield return null;
    }
}
