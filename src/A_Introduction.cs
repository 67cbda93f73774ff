/*
 * Activate plays the introduction clip from its start together with a random sound parented to
 * this object, so the sound follows it. Deactivate fades the clip's weight to zero, stops the clip
 * once the weight falls below 0.001, and fades the sound out over 0.4 s.
 */
using UnityEngine;
using System.Collections;

public class A_Introduction : MonoBehaviour
{
	public Animation animator;
	public string animation;
	public AudioAsset[] sounds = new AudioAsset[0];
	
	private AudioPlayer audioPlayer;
	
	public void Activate()
	{
		StartAnimation(animation);
		audioPlayer = StartSound();
	}
	
	public void Deactivate()
	{
		StartCoroutine(StopAnimation(animation));
		StopSound();
	}
	
	private void StartAnimation(string animation)
	{
		AnimationState aState = animator[animation];
		aState.normalizedTime = 0f;
		animator.CrossFade(animation);
	}
	
	private IEnumerator StopAnimation(string animation)
	{
		AnimationState aState = animator[animation];
		animator.Blend(animation, 0f);
		
		while(aState.weight >= 0.001f)
		{
			yield return null;
		}
		
		animator.Stop(animation);
	}
	
	private AudioPlayer StartSound()
	{
		AudioPlayer player = AudioPlayer.Blast(Arrays.PickRandom(sounds), transform.position);
		player.transform.parent = transform;
		return player;
	}
	
	private void StopSound()
	{
		if (audioPlayer != null)
		{
			audioPlayer.FadeVolume(0f, 0.4f);
			// Dropping the reference makes a second Deactivate skip the fade.
			audioPlayer = null;
		}
	}
}
