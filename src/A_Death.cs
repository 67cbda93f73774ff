/*
 * Plays the death animation once and then gives the character a dead look. After one second, every
 * material under the parent Entity that has _AddColor flashes to white over 0.2 s and switches to
 * deadShader with its line and rim textures. The white then fades back out over 0.2 s while the
 * death sound plays, and finally _Alpha fades from 1 to 0 over 0.8 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class A_Death : BaseAction
{
	private const string DEATH_ANIM = "death";
	private const float FADE_AFTER = 5f;
	
	public Shader deadShader;
	public Texture2D lineTexture;
	public Texture2D rimRamp;
	public AnimationProperties properties;
	public AudioAsset deathAudio;
	
	private bool dead;
	
	public void Die()
	{
		// The dead flag turns repeat calls into no-ops, so the animation and the fade run at most
		// once.
		if (dead)
			return;
		
		properties.anim.CrossFade(DEATH_ANIM, properties.GetFadeInTime(DEATH_ANIM));
		
		dead = true;
		
		StartCoroutine("FadeToFresnel");
	}
	
	private IEnumerator FadeToFresnel()
	{
		yield return new WaitForSeconds(1f);
		Entity root = Hierarchy.GetComponentInParents<Entity>(transform);
		Renderer[] rens = root.GetComponentsInChildren<Renderer>();
		List<Material> relevant = new List<Material>();
		
		foreach (Renderer r in rens)
		{
			foreach (Material m in r.materials)
			{
				// Only materials that expose _AddColor take part in the later steps, including the
				// shader swap.
				if (m.HasProperty("_AddColor"))
				{
					relevant.Add(m);
				}
			}
		}
		
		Timer t = new Timer(0.2f);
		
		while(t)
		{
			foreach (Material m in relevant)
			{
				m.SetColor("_AddColor", Color.Lerp(Color.clear, Color.white, t.progress));
			}
				
			yield return null;
		}
		
		foreach (Material m in relevant)
		{
			m.shader = deadShader;
			m.SetTexture("_LineTex", lineTexture);
			m.SetTexture("_RimRamp", rimRamp);
		}

		t = new Timer(0.2f);

		if (deathAudio != null)
		{
			AudioPlayer.Blast(deathAudio, transform.position);
		}
		
		while(t)
		{
			foreach (Material m in relevant)
			{
				m.SetColor("_AddColor", Color.Lerp(Color.white, Color.clear, t.progress));
			}
				
			yield return null;
		}

		t = new Timer(0.8f);
		
		while(t)
		{
			foreach (Material m in relevant)
			{
				m.SetFloat("_Alpha", Mathf.Lerp(1f, 0f, t.progress));
			}
				
			yield return null;
		}
	}
}
