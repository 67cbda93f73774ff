/*
 * Retires a ragdoll. After makeinertAfter seconds it destroys the constant forces, joints,
 * rigidbodies and colliders in its hierarchy. It then flashes the materials to white, swaps them
 * to deadShader, flashes back, plays the optional death sound, fades alpha out and destroys the
 * object. Only materials that expose _AddColor take part in the flash and fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CleanupRagdoll : MonoBehaviour 
{
	public float makeinertAfter = 2.0f;
	public float fadeTime = 3.0f;

	private VelocityTracker velo;

	public Shader deadShader;
	public Texture2D lineTexture;
	public Texture2D rimRamp;

	public AudioAsset deathAudio;

	void Start()
	{
		StartCoroutine( "WaitAndMakeInert" );
	}

	private IEnumerator WaitAndMakeInert()
	{
		Timer t = new Timer( makeinertAfter, true );
		while( t == true )
		{
			yield return null;
		}

		MakeInert();

		StartCoroutine( "FadeOut" );
	}

	private IEnumerator FadeOut()
	{
		// Renderer.materials hands back per-renderer material instances, so the colour and shader
		// changes below affect only this ragdoll.
		Renderer[] rens = GetComponentsInChildren<Renderer>();
		List<Material> relevant = new List<Material>();
		foreach( var r in rens )
		{
			foreach( var m in r.materials )
			{
				if( m.HasProperty("_AddColor") )
				{
					relevant.Add( m );
				}
			}
		}

		const float inOutTime = 0.2f;
		const float holdTime = 0.8f;

		var t = new Timer( inOutTime );
		while( t )
		{
			foreach( var m in relevant )
			{
				m.SetColor( "_AddColor", Color.Lerp( Color.clear, Color.white, t.progress ) );
			}
			yield return null;
		}
		
		// The shader swap happens while the added colour is at full white, between the fade to
		// white and the fade back.
		foreach( var m in relevant )
		{
			m.shader = deadShader;
			m.SetTexture( "_LineTex", lineTexture );
			m.SetTexture( "_RimRamp", rimRamp );
		}
		
		t = new Timer( inOutTime );
		while( t )
		{
			foreach( var m in relevant )
			{
				m.SetColor( "_AddColor", Color.Lerp( Color.white, Color.clear, t.progress ) );
			}
			yield return null;
		}

		if( deathAudio != null )
		{
			AudioPlayer.Blast( deathAudio, transform.position );
		}

		// The final 0.8 seconds lower _Alpha from 1 to 0, so the whole fade lasts 0.2 + 0.2 + 0.8
		// = 1.2 seconds after the body goes inert.
		t = new Timer( holdTime );
		while( t )
		{
			foreach( var m in relevant )
			{
				m.SetFloat( "_Alpha", Mathf.Lerp( 1, 0, t.progress ) );
			}
			yield return null;
		}

		Destroy( gameObject );
	}

	private void MakeInert()
	{
		// Inertify all the ConstantForce components
		var constantForces = gameObject.GetComponentsInChildren<ConstantForce>();
		foreach( var cf in constantForces )
		{
			Destroy( cf );
		}

		// Inertify all joints
		var joints = gameObject.GetComponentsInChildren<CharacterJoint>();
		foreach( var j in joints )
		{
			Destroy( j );
		}

		// Inertify all rigidbodies
		var bodies = gameObject.GetComponentsInChildren<Rigidbody>();
		foreach( var b in bodies )
		{
			Destroy( b );
		}

		// Inertify all colliders
		var colliders = gameObject.GetComponentsInChildren<Collider>();
		foreach( var c in colliders )
		{
			Destroy( c );
		}
	}
}
