/*
 * Event with two-argument subscribers plus a separate list of parameterless ones, so a listener
 * can ignore the arguments. Each list refuses a delegate it already holds. Invoke calls every
 * parameterless callback before any typed one, and Clear empties both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventInfo<T1, T2>
{
	private List<Action<T1, T2>> callbacks = new List<Action<T1, T2>>();

    private List<Action> parameterlessCallbacks = new List<Action>();

	public EventInfo()
	{
	}

	public bool Subscribe(Action action)
	{
		// The duplicate check uses delegate equality, so the same method on the same target is
		// refused; a null action is accepted once and later dropped by Invoke.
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

	public bool Subscribe(Action<T1, T2> action)
	{
		if (!callbacks.Contains(action))
		{
			callbacks.Add(action);
			return true;
		}
		return false;
	}

	public bool Unsubscribe(Action<T1, T2> action)
	{
		return callbacks.Remove(action);
	}

	public void Invoke(T1 arg1, T2 arg2)
	{
        // Both loops run from the end, newest subscriber first, so null entries can be removed
        // without skipping the next index; exceptions are logged and the loop goes on.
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
			Action<T1, T2> callback = callbacks[i];
            if (callback == null)
                callbacks.RemoveAt(i);
            else
            {
                try
                {
                    callback.Invoke(arg1, arg2);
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
