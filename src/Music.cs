/*
 * Keeps one looping AudioPlayer per music asset in a static dictionary. FadeAsset creates the
 * player on first use and then fades it to the requested volume. Fading out removes the entry at
 * once and destroys the player's GameObject when its fade ends, so a later FadeAsset for that
 * asset builds a new player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Looping music players on the MUSIC channel, one per asset, kept across levels.
public static class Music
{
	static readonly Dictionary<AudioAsset, AudioPlayer> players = new Dictionary<AudioAsset, AudioPlayer>();

	public static void CrossFadeMusic(AudioAsset asset, float volume, float time)
	{
		// The keys are copied first because FadeOut removes entries while this loop runs.
		foreach (AudioAsset other in new List<AudioAsset>(players.Keys))
			if (other != asset)
				FadeOut(other, time);
		FadeAsset(asset, volume, time);
	}

	public static void FadeAsset(AudioAsset asset, float volume, float time)
	{
		AudioPlayer player;
		// A stored player whose object has been destroyed compares false, so it is rebuilt like a
		// missing one.
		if (!players.TryGetValue(asset, out player) || !player)
		{
			GameObject go = new GameObject("Music " + asset.name);
			Object.DontDestroyOnLoad(go);
			player = go.AddComponent<AudioPlayer>();
			player.channel = Channel.Identifier.MUSIC;
			player.audio.loop = true;
			player.PlayAsset(asset, 0f);
			players[asset] = player;
		}
		player.FadeVolume(volume, time);
	}

	public static void FadeOutAll(float time)
	{
		foreach (AudioAsset asset in new List<AudioAsset>(players.Keys))
			FadeOut(asset, time);
	}

	static void FadeOut(AudioAsset asset, float time)
	{
		// Only reached with keys taken from players, so the indexer finds the entry.
		AudioPlayer player = players[asset];
		players.Remove(asset);
		if (player)
			player.StartCoroutine(FadeAndDestroy(player, time));
	}

	static IEnumerator FadeAndDestroy(AudioPlayer player, float time)
	{
		yield return player.FadeVolume(0f, time);
		Object.Destroy(player.gameObject);
	}
}
