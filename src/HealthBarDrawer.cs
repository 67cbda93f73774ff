/*
 * Keeps registered health bars in the order they were added and draws every one of them in each
 * GUI pass. It first sets GUI.color to its fadable alpha, and each bar then scales that alpha by
 * its own fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthBarDrawer : MonoBehaviour, IFadable
{
	private LinkedList<IHealthBar> bars = new LinkedList<IHealthBar>(); 

	private float _alpha = 1f;

	public float alpha
	{
		get { return _alpha; }
		set { _alpha = value; }
	}
	
	public void Register(IHealthBar bar)
	{
		bars.AddLast(bar);
	}

	public void Unregister(IHealthBar bar)
	{
		bars.Remove(bar);
	}

	void OnGUI()
	{
		GUI.color = new Color(1f, 1f, 1f, alpha);

		foreach(var bar in bars)
		{
			bar.Draw();
		}
	}

	public interface IHealthBar
	{
		void Draw();
	}
}
