/*
 * Keeps one static on/off audio mode and applies it to the SFX and MUSIC channels: off adds a zero
 * volume modifier to each, and on removes it. SetAudio and ToggleAudio change the mode and reapply
 * it at once.
 */
using UnityEngine;

public class AudioSettings : MonoBehaviour {

    static AudioSettings instance;

    public enum AudioMode { off, on }
    public static AudioMode audioMode = AudioMode.on;

    // Use this for initialization
    void Awake()
    {
        // Set before Load, since ApplyAudio keys the channel modifiers by this instance.
        instance = this;
        Load();
    }

    public static void Load()
    {
        ApplyAudio();
    }

    public static AudioMode ToggleAudio()
    {
        SetAudio((AudioMode)Arrays.CycleEnum(audioMode, 1));
        return audioMode;
    }

    public static void SetAudio(AudioMode target)
    {
        audioMode = target;
        ApplyAudio();
    }

    static void ApplyAudio()
    {
		Channel sfxChannel = Channel.GetChannel(Channel.Identifier.SFX);
		Channel musicChannel = Channel.GetChannel(Channel.Identifier.MUSIC);
        switch (audioMode)
        {
            case AudioMode.on:
				sfxChannel.RemoveVolumeModifier(instance);
				musicChannel.RemoveVolumeModifier(instance);
                break;

            case AudioMode.off:
				sfxChannel.AddVolumeModifier(instance, 0);
				musicChannel.AddVolumeModifier(instance, 0);
                break;
        }
    }
}
