/*
 * Keeps two independent subscriber lists, one for callbacks taking three arguments and one for
 * callbacks taking none, and calls all of them when Invoke fires. Subscribe and Unsubscribe only
 * edit the lists. Invoke runs the parameterless list first and then the typed list, each from the
 * last entry to the first.
 */
using System;
using System.Collections.Generic;

public class EventInfo<T1, T2, T3>
{

    // Members
    // -------
    private List<Action<T1, T2, T3>> callbacks = new List<Action<T1, T2, T3>>();
    private List<Action> parameterlessCallbacks = new List<Action>();

    // Contstructors
    // ------------
    public EventInfo()
    {

    }

    // Public Methods
    // --------------
    public bool Subscribe(Action action)
    {
        // Duplicates are rejected by delegate equality, so the same method on the same target
        // subscribes once and a second call returns false.
        if (!parameterlessCallbacks.Contains(action))
        {
            parameterlessCallbacks.Add(action);
            return true;
        }
        return false;
    }

    public bool Unsubscribe(Action action)
    {
        return parameterlessCallbacks.Remove(action);
    }

    // Public Methods
    // --------------
    public bool Subscribe(Action<T1, T2, T3> action)
    {
        if (!callbacks.Contains(action))
        {
            callbacks.Add(action);
            return true;
        }
        return false;
    }

    public bool Unsubscribe(Action<T1, T2, T3> action)
    {
        return callbacks.Remove(action);
    }

    public void Invoke(T1 arg1, T2 arg2, T3 arg3)
    {
        // Walking backwards lets a callback unsubscribe itself without skipping the next entry,
        // and a callback added during this pass lands above i and is not called until the next
        // Invoke.
        for (int i = parameterlessCallbacks.Count - 1; i >= 0; --i)
        {
            Action action = parameterlessCallbacks[i];
            // A null entry, which Subscribe(null) can add, is dropped here instead of being
            // called.
            if (action == null)
            {
                // Cleanup
                parameterlessCallbacks.RemoveAt(i);
            }
            else
            {
                try
                {
                    // Send Message
                    action();
                }
                catch (Exception exception)
                {
                    // Log exceptions and continue to next
                    UnityEngine.Debug.LogException(exception);
                }
            }
        }

        for (int i = callbacks.Count - 1; i >= 0; --i)
        {
            Action<T1, T2, T3> action = callbacks[i];
            if (action == null)
            {
                // Cleanup
                callbacks.RemoveAt(i);
            }
            else
            {
                try
                {
                    // Send Message
                    action(arg1, arg2, arg3);
                }
                catch (Exception exception)
                {
                    // Log exceptions and continue to next
                    UnityEngine.Debug.LogException(exception);
                }
            }
        }
    }

    // Helpers
    // -------
    public void Clear()
    {
        parameterlessCallbacks.Clear();
        callbacks.Clear();
    }
}
