/*
 * Groups coroutines so a caller can wait until all of them finish. Each added routine gets a
 * companion Check coroutine that waits on it and sets its completed flag. Wait polls those flags
 * once per frame and clears the list when all are set. Combine builds a set from several routines
 * and returns the coroutine that waits for them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoroutineSet
{
    List<CoSet> routines = new List<CoSet>();

    /// <summary>
    /// With an empty list, comp stays true, so the loop yields one frame and ends.
    /// </summary>
    IEnumerator Wait()
    {
        bool comp = true;
        do
        {
            comp = true;
            foreach (CoSet c in routines)
                comp = c.completed && comp;
            yield return 1;
        }
        while (!comp);
        routines.Clear();
    }

    IEnumerator Check(CoSet c)
    {
        yield return c.func;
        c.completed = true;
    }

    public void Run(IEnumerator function)
    {
        CoSet c = new CoSet();
        c.func = Coroutines.Run(function);
        Coroutines.Run(Check(c));
        routines.Add(c);
    }

    public void Run(Coroutine function)
    {
        CoSet c = new CoSet();
        c.func = function;
        Coroutines.Run(Check(c));
        routines.Add(c);
    }

    public Coroutine WaitForCompletion()
    {
        return Coroutines.Run(Wait());
    }

    public static Coroutine Combine(params IEnumerator[] cos)
    {
        CoroutineSet combined = new CoroutineSet();
        foreach (IEnumerator co in cos)
            combined.Run(co);

        return combined.WaitForCompletion();
    }

    public static Coroutine Combine(params Coroutine[] cos)
    {
        CoroutineSet combined = new CoroutineSet();
        foreach (Coroutine co in cos)
        {
            CoSet c = new CoSet();
            c.func = co;
            Coroutines.Run(combined.Check(c));
            combined.routines.Add(c);
        }

        return combined.WaitForCompletion();
    }
}
