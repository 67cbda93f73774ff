/*
 * Holds a list of parameterless callbacks and adds each delegate only once. Invoke calls them all
 * and logs any exception, so one failing callback does not stop the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventInfo
{
	private List<Action> callbacks = new List<Action>();

	public EventInfo()
	{
	}

	public bool Subscribe(Action action)
	{
		if (!callbacks.Contains(action))
		{
			callbacks.Add(action);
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
        // Walks backwards so null entries can be removed in place; callbacks run newest first.
        for(int i = callbacks.Count - 1; i >= 0; i--)
		{
			Action callback = callbacks[i];
            if (callback == null)
                callbacks.RemoveAt(i);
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
	}

	public void Clear()
	{
		callbacks.Clear();
	}
}
