/*
 * Builds a child AudioPlayer at the building's origin in Awake, then plays one randomly chosen
 * clip from sounds when the required BuildingCollapse component raises onCollaps.
 */
using UnityEngine;
using SLinq;

[RequireComponent(typeof(BuildingCollapse))]
public class BuildingSounds : MonoBehaviour
{
    public AudioAsset[] sounds;
    AudioPlayer player;

    void Awake()
    {
        var go = new GameObject("Player");
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;

        player = go.AddComponent<AudioPlayer>();

        GetComponent<BuildingCollapse>().onCollaps += () => PlayAssets(sounds, player);     
    }

    void PlayAssets(AudioAsset[] sounds, AudioPlayer player)
    {
        // An empty sounds array plays nothing.
        if (player != null && sounds.Length > 0)
        {
            player.PlayAsset(sounds.Random());
        }
    }
}
