using System.Collections;
using UnityEngine;

// Plays assets through the AudioSource beside it at asset volume * playerVolume * channel volume.
[RequireComponent(typeof(AudioSource))]
public class AudioPlayer : MonoBehaviour
{
	public float playerVolume = 1f;
	public Channel.Identifier channel;
	float assetVolume = 1f;
	int fades;

	// A one-shot player that destroys itself when the clip is over.
	public static AudioPlayer Blast(AudioAsset asset, Vector3 position = default)
	{
		GameObject go = new GameObject("Blast " + asset.name);
		go.transform.position = position;
		AudioPlayer player = go.AddComponent<AudioPlayer>();
		player.PlayAsset(asset);
		Destroy(go, asset.clip.length);
		return player;
	}

	public void PlayAsset(AudioAsset asset)
	{
		audio.clip = asset.clip;
		assetVolume = asset.desiredVolume;
		Update();
		audio.Play();
	}

	public void PlayAsset(AudioAsset asset, float volume)
	{
		playerVolume = volume;
		PlayAsset(asset);
	}

	public void Stop()
	{
		audio.Stop();
	}

	public void SetVolume(float volume)
	{
		playerVolume = volume;
		Update();
	}

	// A newer fade takes over; the older one ends early so whoever waits on it goes on.
	public Coroutine FadeVolume(float volume, float time)
	{
		return StartCoroutine(Fade(volume, time, ++fades));
	}

	IEnumerator Fade(float to, float time, int id)
	{
		float from = playerVolume;
		Timer t = new Timer(time);
		while (t && id == fades)
		{
			SetVolume(Mathf.Lerp(from, to, t.progress));
			yield return null;
		}
		if (id == fades)
			SetVolume(to);
	}

	void Update()
	{
		audio.volume = assetVolume * playerVolume * Channel.GetChannel(channel).volume;
	}
}
