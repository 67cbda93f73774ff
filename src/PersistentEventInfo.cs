/*
 * Provides events that remember having fired: once Invoke has run, invoked stays true and each new
 * subscriber is called at once inside Subscribe, with the last invoked arguments in the generic
 * forms, until Clear resets the state. Three variants take zero, one or two arguments, and the
 * generic ones keep a separate parameterless list that they call before the typed list. Invoke
 * walks each list from last to first, drops null entries and logs any callback exception through
 * Unity's Debug.LogException so the remaining callbacks still run.
 */
using System;
using System.Collections.Generic;

public class PersistentEventInfo
{

    // Members
    // ------------
    public bool invoked { get; private set; }

    private List<Action> callbacks = new List<Action>();

    // Contstructors
    // -------------
    public PersistentEventInfo()
    {

    }

    // Public Methods
    // --------------
    public bool Subscribe(Action action)
    {
        // A duplicate, judged by delegate equality, is neither added nor replayed and returns
        // false.
        if (!callbacks.Contains(action))
        {
            callbacks.Add(action);
            // A late subscriber is called immediately and still counts as subscribed if it throws;
            // a null delegate throws here, is logged, and stays listed until the next Invoke
            // removes it.
            if (invoked)
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    UnityEngine.Debug.LogException(exception);
                }
            return true;
        }
        return false;
    }

    public bool Unsubscribe(Action action)
    {
        return callbacks.Remove(action);
    }

    public void Invoke()
    {
        // invoked is set before any callback runs, so a callback that subscribes another during
        // this pass sees the event as fired and calls the new one through Subscribe; that new
        // entry lands above i and is not called again by this loop.
        invoked = true;

        // Backward iteration lets a callback unsubscribe itself without causing the next entry to
        // be skipped.
        for (int i = callbacks.Count - 1; i >= 0; --i)
        {
            Action action = callbacks[i];
            if (action == null)
            {
                // Handle Remove
                callbacks.RemoveAt(i);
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
    }

    // Helpers
    // -------
    public void Clear()
    {
        // After Clear, subscribers added later wait for the next Invoke instead of firing at once.
        callbacks.Clear();
        invoked = false;
    }
}

public class PersistentEventInfo<T>
{
    // Members
    // -------
    private List<Action> parameterlessCallbacks = new List<Action>();
    private List<Action<T>> callbacks = new List<Action<T>>();

    /// <summary>
    /// Holds the argument of the latest Invoke so late subscribers receive it; Clear resets it to
    /// default.
    /// </summary>
    private T value;

    public bool invoked { get; private set; }

    // Contstructors
    // ------------
    public PersistentEventInfo()
    {

    }

    // Public Methods
    // --------------
    public bool Subscribe(Action action)
    {
        if (!parameterlessCallbacks.Contains(action))
        {
            parameterlessCallbacks.Add(action);
            if (invoked)
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    UnityEngine.Debug.LogException(exception);
                }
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
    public bool Subscribe(Action<T> action)
    {
        if (!callbacks.Contains(action))
        {
            callbacks.Add(action);
            if (invoked)
                try
                {
                    // Late typed subscribers get the stored value, e.g. after Invoke(5) a new
                    // Action<int> is called with 5 right away.
                    action(value);
                }
                catch (Exception exception)
                {
                    UnityEngine.Debug.LogException(exception);
                }
            return true;
        }
        return false;
    }

    public bool Unsubscribe(Action<T> action)
    {
        return callbacks.Remove(action);
    }

    // Invoke
    public void Invoke(T param)
    {
        // The value is stored before either list runs, so every callback, and any subscriber added
        // during the pass, sees this call's argument; repeated Invokes replace it.
        value = param;
        invoked = true;

        for (int i = parameterlessCallbacks.Count - 1; i >= 0; --i)
        {
            Action action = parameterlessCallbacks[i];
            if (action == null)
            {
                // Handle Remove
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
        // Typed callbacks run only after every parameterless callback has returned.
        for (int i = callbacks.Count - 1; i >= 0; --i)
        {
            Action<T> action = callbacks[i];
            if (action == null)
            {
                // Handle Remove
                callbacks.RemoveAt(i);
            }
            else
            {
                try
                {
                    // Send Message
                    action(value);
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
        callbacks.Clear();
        parameterlessCallbacks.Clear();
        invoked = false;
        // Dropping the stored argument means nothing stale is handed out; late subscribers wait
        // for the next Invoke to set a new one.
        value = default(T);
    }
}

public class PersistentEventInfo<T1, T2>
{

    // Members
    // -------
    private List<Action<T1, T2>> callbacks = new List<Action<T1, T2>>();
    private List<Action> parameterlessCallbacks = new List<Action>();

    /// <summary>
    /// The pair from the latest Invoke, replayed together to late Action&lt;T1, T2&gt; subscribers;
    /// parameterless subscribers get neither value.
    /// </summary>
    private T1 value1;
    private T2 value2;

    public bool invoked { get; private set; }

    // Contstructors
    // ------------
    public PersistentEventInfo()
    {

    }

    // Public Methods
    // --------------
    public bool Subscribe(Action action)
    {
        if (!parameterlessCallbacks.Contains(action))
        {
            parameterlessCallbacks.Add(action);
            if (invoked)
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    UnityEngine.Debug.LogException(exception);
                }
            return true;
        }
        return false;
    }

    public bool Unsubscribe(Action action)
    {
        // Removes only from the parameterless list and returns false if the delegate was never
        // subscribed there.
        return parameterlessCallbacks.Remove(action);
    }

    // Public Methods
    // --------------
    public bool Subscribe(Action<T1, T2> action)
    {
        if (!callbacks.Contains(action))
        {
            callbacks.Add(action);
            if (invoked)
                try
                {
                    action(value1, value2);
                }
                catch (Exception exception)
                {
                    UnityEngine.Debug.LogException(exception);
                }
            return true;
        }
        return false;
    }

    public bool Unsubscribe(Action<T1, T2> action)
    {
        return callbacks.Remove(action);
    }

    // Invoke
    public void Invoke(T1 param1, T2 param2)
    {
        // Both values and the flag are set before any callback runs, for the same reason as in the
        // one-argument form.
        value1 = param1;
        value2 = param2;
        invoked = true;

        for (int i = parameterlessCallbacks.Count - 1; i >= 0; --i)
        {
            Action action = parameterlessCallbacks[i];
            if (action == null)
            {
                // Handle Remove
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
            Action<T1, T2> action = callbacks[i];
            // Here too, null entries are removed on the next Invoke rather than when they are
            // subscribed.
            if (action == null)
            {
                // Handle Remove
                callbacks.RemoveAt(i);
            }
            else
            {
                try
                {
                    // Send Message
                    action(value1, value2);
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
        callbacks.Clear();
        parameterlessCallbacks.Clear();
        invoked = false;
        value1 = default(T1);
        value2 = default(T2);
    }
}
