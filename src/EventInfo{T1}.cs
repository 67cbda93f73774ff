/*
 * Single-argument event that also keeps parameterless listeners in a list of their own. Subscribe
 * adds a delegate only if that list lacks it and reports whether it was added, and Unsubscribe
 * reports whether one was removed. Invoke runs the parameterless list first, then passes arg1 to
 * each typed callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventInfo<T1>
{
	private List<Action<T1>> callbacks = new List<Action<T1>>();

    private List<Action> parameterlessCallbacks = new List<Action>();

	public EventInfo()
	{
	}

	public bool Subscribe(Action action)
	{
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

	public bool Subscribe(Action<T1> action)
	{
		if (!callbacks.Contains(action))
		{
			callbacks.Add(action);
			return true;
		}
		return false;
	}

	public bool Unsubscribe(Action<T1> action)
	{
		return callbacks.Remove(action);
	}

	public void Invoke(T1 arg1)
	{
        // Reverse order lets a null entry be removed at index i while lower indexes stay valid. A
        // callback added to the list being walked during Invoke lands above i, so it is not called
        // in this pass.
        for (int i = parameterlessCallbacks.Count - 1; i >= 0; i--)
        {
            Action callback = parameterlessCallbacks[i];
            if (callback == null)
                parameterlessCallbacks.RemoveAt(i);
            else
            {
                try
                {
                    callback.Invoke();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }

        for (int i = callbacks.Count - 1; i >= 0; i--)
		{
			Action<T1> callback = callbacks[i];
            if (callback == null)
                callbacks.RemoveAt(i);
            else
            {
                try
                {
                    callback.Invoke(arg1);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
		}
	}

	public void Clear()
	{
        parameterlessCallbacks.Clear();
        callbacks.Clear();
    }
}
