/*
 * Plays robot combat and special-move sounds, each picked at random from an inspector-assigned set
 * and routed to a dedicated AudioPlayer. Awake hooks the combatEvents callbacks, and these keep
 * the attacking flag that gates melee swoosh sounds. The On* methods each map one move to its
 * sound set, and all of them funnel through PlayAssets and PlayAsset.
 */
using UnityEngine;
using SLinq;

public class JaegerSounds : MonoBehaviour
{
    public CombatEvents combatEvents;
	public AudioPlayer hydraulicPlayer;
    public AudioPlayer chargePlayer;
    public AudioPlayer meleePlayer;
    public AudioPlayer specialMovePlayer;

    public AudioAsset[] chargeSounds;
    public AudioAsset[] chargeEndSounds;
    public AudioAsset[] meleeSounds;
    public AudioAsset[] hydraulicSounds;

    public AudioAsset[] specialAKMOpenSounds;
    public AudioAsset[] specialHeadwreckerSounds;
    public AudioAsset[] specialIncineratorTurbinesSounds;
    public AudioAsset[] specialGuillotineSounds;
    public AudioAsset[] specialPulseGauntletChargeSounds;
    public AudioAsset[] specialPulseGauntletBlastSounds;
    public AudioAsset[] specialStrobeSalvoChargeSounds;
    public AudioAsset[] specialStrobeSalvoBlastSounds;

    /// <summary>
    /// True from onAttackStarted until onAttackEnded; OnSwoosh plays only while it is set.
    /// </summary>
    bool attacking;


    void Awake()
    {

        combatEvents.onAttackStarted += () =>
        {
            PlayAssets(hydraulicSounds, hydraulicPlayer);
            attacking = true;
        };

        combatEvents.onAttackEnded += () =>
        {
            // Cuts a swoosh that is still playing when the attack finishes.
            meleePlayer.Stop();
            attacking = false;
        };

        combatEvents.onChargeStarted += () =>
        { 
            // Stops the melee player so a running swoosh does not overlap the charge sound.
            meleePlayer.Stop();
            PlayAssets(chargeSounds, chargePlayer);
        };

        combatEvents.onChargeEnded += () =>
        {
            // The end clip goes to the same chargePlayer as the charge clip.
            PlayAssets(chargeEndSounds, chargePlayer);
        };
		
    }

    void OnSwoosh()
    {
        // Swooshes outside an attack window stay silent.
        if (!attacking) return;
        PlayAssets(meleeSounds, meleePlayer);
    }

    void OnFootstep()
    {
    }

    void OnSpecialHeadwrecker()
    {
        // Every special-move set shares specialMovePlayer, so whether a new clip cuts off the
        // previous one depends on AudioPlayer.PlayAsset.
        PlayAssets(specialHeadwreckerSounds, specialMovePlayer);
    }

    void OnSpecialAKMOpen()
    {
        PlayAssets(specialAKMOpenSounds, specialMovePlayer);
    }

    void OnSpecialIncineratorTurbines()
    {
        PlayAssets(specialIncineratorTurbinesSounds, specialMovePlayer);
    }

    void OnSpecialIGuillotine()
    {
        PlayAssets(specialGuillotineSounds, specialMovePlayer);
    }

    void OnSpecialPulseGauntletCharge()
    {
        PlayAssets(specialPulseGauntletChargeSounds, specialMovePlayer);
    }

    void OnSpecialPulseGauntletBlast()
    {
        PlayAssets(specialPulseGauntletBlastSounds, specialMovePlayer);
    }

    void OnSpecialStrobeSalvoCharge()
    {
        PlayAssets(specialStrobeSalvoChargeSounds, specialMovePlayer);
    }

    void OnSpecialStrobeSalvoBlast()
    {
        PlayAssets(specialStrobeSalvoBlastSounds, specialMovePlayer);
    }

    void PlayAssets(AudioAsset[] sounds, AudioPlayer player)
    {
        // An empty set plays nothing; otherwise one element is picked at random and passed on.
        if(sounds.Length > 0)
        {
            PlayAsset(sounds.Random(), player);
        }
    }

    void PlayAsset(AudioAsset sound, AudioPlayer player)
    {
        // Skips a missing player or a null element picked from the set.
        if (player != null && sound != null)
        {
            player.PlayAsset(sound);
        }
    }
}
