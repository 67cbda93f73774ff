/*
 * Spawns effects, sounds and camera shake for a character's melee and acid combat. Outgoing hits
 * arrive through combatEvents.onDamageDealt and the fist methods, use the hitDir set by SetHitDir,
 * and ask DoHitShake for a shake. Incoming hits arrive through the damage collider's onHit and use
 * the direction carried in the DamageInfo, mirrored. Camera-facing placement needs cam, which is
 * set only once GameEvents reports a loaded camera; from then on Update keeps dist current so
 * DoHitShake can scale the shake by distance. DoHitShake edits the shared ShakeSettings in place
 * and restores only their magnitudes afterwards.
 */
using UnityEngine;
using SLinq;

public class CombatImpactEffects : MonoBehaviour {
    public CombatEvents combatEvents;
    public DamageCollider damageCollider;

    /// <summary>
    /// Direction of this character's own outgoing hit. SetHitDir sets it from a string and
    /// SpawnHitEffect reads it; it stays none until set.
    /// </summary>
    private AttackDirection hitDir = AttackDirection.none;
    /// <summary>
    /// Incoming direction, overwritten from info.attackDirection on every melee hit.
    /// </summary>
    private AttackDirection getHitDir = AttackDirection.none;

    public GameObject hitEffectPrefab;

    public GameObject getHitEffectPrefab;
    public GameObject getHitEffectDirectionalPrefab;

    public GameObject landEffect;
    public GameObject acidBurnEffect;

    public AdditiveShakeCam shaker;
    /// <summary>
    /// Shared shake templates that DoHitShake edits in place, so the phase and angle written for
    /// one hit carry into the next.
    /// </summary>
    public ShakeSettings horizontalShake, verticalShake, heavyImpactShake;

    private Transform _cam;
    private Transform cam {
        get;
        set;
    }

    public Transform charTrans;
    public Transform landEffectPos;
    public LimbLookup limbLookup;

    /// <summary>
    /// With useDistance on, shake fades linearly from full at minShakeDist to nothing at
    /// minShakeDist + maxShakeDist.
    /// </summary>
    public float minShakeDist, maxShakeDist;
    public bool useDistance;

    public string leftFistName = "fist_left";
    public string rightFistName = "fist_right";

    public AudioPlayer player;
    public AudioAsset[] hitSounds;
    public AudioAsset[] hitAcidSounds;

    /// <summary>
    /// Camera-to-character distance, refreshed each frame once running is set. It stays 0 before
    /// then, which gives full shake.
    /// </summary>
    private float dist = 0f;
    private float shakeFrac = 0f;

    private Transform getHitPos;
    /// <summary>
    /// Limb name looked up in limbLookup to place and parent incoming-hit effects.
    /// </summary>
    public string getHitBone;

    private bool running = false;

    private void Start() {
        // Subscribed in Start and removed in OnDestroy, so these handlers last as long as the
        // component, unlike the camera hook, which follows the enable state.
        combatEvents.onDamageDealt += SpawnHitEffect;

        damageCollider.onHit.Subscribe(SpawnGetHitEffect);
    }

    private void OnEnable() {
        GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
    }

    private void OnDisable() {
        GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
    }

    private void Update() {
        if (running) {
            dist = Vector3.Distance(cam.position, charTrans.position);
        }
    }

    private void OnCameraLoaded(CameraControl cc) {
        cam = cc.mainCamera.transform;
        // Gates Update, because cam is null until this runs.
        running = true;
    }

    private void OnDestroy() {
        combatEvents.onDamageDealt -= SpawnHitEffect;

        damageCollider.onHit.Unsubscribe(SpawnGetHitEffect);

        shaker.RemoveCam();
    }

    /// <summary>
    /// Only MELEE and ACID damage spawn anything. Other types are ignored. The directions here
    /// are mirrored from SpawnHitEffect because this side receives the blow.
    /// </summary>
    public void SpawnGetHitEffect(DamageInfo info) {
        if (info.type == DamageType.MELEE) {
            getHitDir = info.attackDirection;

            // Despite its name this holds only a direction; it feeds the rotation and never the
            // spawn point.
            var getHitEffectPos = Vector3.zero;
            var getHitEffectRot = Quaternion.identity;
            
            // Mirrored against SpawnHitEffect: a blow marked right makes the effect face
            // -charTrans.right, while the outgoing side faces +charTrans.right.
            switch (getHitDir) {
                case AttackDirection.none:
                    // With no direction, the camera's world position is used as a direction vector
                    // from the origin.
                    getHitEffectRot = Quaternion.LookRotation(cam.position, Vector3.up);
                    break;
                case AttackDirection.right:
                    getHitEffectPos = -charTrans.right;
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.up);
                    break;
                case AttackDirection.left:
                    getHitEffectPos = charTrans.right;
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.up);
                    break;
                case AttackDirection.up:
                    getHitEffectPos = charTrans.up;
                    // Vertical cases pass world right as the up hint, since a vertical look
                    // direction would be near parallel to world up when the character stands
                    // upright.
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.right);
                    break;
                case AttackDirection.down:
                    getHitEffectPos = -charTrans.up;
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.right);
                    break;
                case AttackDirection.upleft:
                    // Diagonals combine the unit up and right axes and normalize: up + right has
                    // length about 1.414 and becomes a unit vector at 45 degrees.
                    getHitEffectPos = Vector3.Normalize(charTrans.up + charTrans.right);
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.up);
                    break;
                case AttackDirection.upright:
                    getHitEffectPos = Vector3.Normalize(charTrans.up - charTrans.right);
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.up);
                    break;
                case AttackDirection.downleft:
                    getHitEffectPos = Vector3.Normalize(-charTrans.up + charTrans.right);
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.up);
                    break;
                case AttackDirection.downright:
                    getHitEffectPos = Vector3.Normalize(-charTrans.up - charTrans.right);
                    getHitEffectRot = Quaternion.LookRotation(getHitEffectPos, Vector3.up);
                    break;
                default:
                    break;
            }

            // check if the prefab should be the directional or not:

            GameObject getHitEffect;

            var newEffectLocation = Vector3.zero;

            // With no bone name the effect spawns at the damage position; otherwise it spawns at
            // the named limb's current position.
            if (getHitBone == null) {
                newEffectLocation = info.damagePosition;
            } else {
                getHitPos = limbLookup.GetLimb(getHitBone).transform;
                newEffectLocation = getHitPos.position;
            }

            // Any known direction picks the directional prefab and none picks the plain one. Both
            // use the rotation chosen above.
            if (getHitDir != AttackDirection.none) {
                getHitEffect =
                    Instantiate(getHitEffectDirectionalPrefab, newEffectLocation, getHitEffectRot) as GameObject;
            } else {
                getHitEffect = Instantiate(getHitEffectPrefab, newEffectLocation, getHitEffectRot) as GameObject;
            }

            // Parenting to the limb makes the effect follow it as the character animates.
            getHitEffect.transform.parent = limbLookup.GetLimb(getHitBone).transform;
        } else if (
            info.type == DamageType.ACID) {
            var newEffectLocation = Vector3.zero;

            // Acid effects spawn at the getHitBone limb and face along this object's forward,
            // whatever the attack direction.
            getHitPos = limbLookup.GetLimb(getHitBone).transform;
            newEffectLocation = getHitPos.position;
            
            Instantiate(acidBurnEffect, newEffectLocation, Quaternion.LookRotation(transform.forward, Vector3.up));

            PlayAssets(hitAcidSounds, player);
        }
    }

    public void SpawnHitEffect(DamageInfo info) {
        // Shake and facing use the stored hitDir, not the direction inside info.
        DoHitShake(hitDir);
        var hitEffectPos = Vector3.zero;
        var hitEffectRot = Quaternion.identity;
        // Same directions as the incoming side but unmirrored, for example right faces
        // +charTrans.right.
        switch (hitDir) {
            case AttackDirection.none:
                hitEffectRot = Quaternion.LookRotation(cam.position, Vector3.up);
                break;
            case AttackDirection.right:
                hitEffectPos = charTrans.right;
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.up);
                break;
            case AttackDirection.left:
                hitEffectPos = -charTrans.right;
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.up);
                break;
            case AttackDirection.up:
                hitEffectPos = charTrans.up;
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.right);
                break;
            case AttackDirection.down:
                hitEffectPos = -charTrans.up;
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.right);
                break;
            case AttackDirection.upleft:
                hitEffectPos = Vector3.Normalize(charTrans.up - charTrans.right);
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.up);
                break;
            case AttackDirection.upright:
                hitEffectPos = Vector3.Normalize(charTrans.up + charTrans.right);
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.up);
                break;
            case AttackDirection.downleft:
                hitEffectPos = Vector3.Normalize(-charTrans.up - charTrans.right);
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.up);
                break;
            case AttackDirection.downright:
                hitEffectPos = Vector3.Normalize(-charTrans.up + charTrans.right);
                hitEffectRot = Quaternion.LookRotation(hitEffectPos, Vector3.up);
                break;
            default:
                break;
        }
        // The spawn point is moved 15 units back along the camera's view axis, toward the camera;
        // this reads cam, so it needs OnCameraLoaded to have run.
        Instantiate(hitEffectPrefab, info.damagePosition - cam.forward*15f, hitEffectRot);
        
        PlayAssets(hitSounds, player);
    }

    /// <summary>
    /// The fist variants ignore hitDir. Each fixes its own shake direction and facing and spawns at
    /// the fist limb. The right fist shakes as a left hit and faces -charTrans.right; the left fist
    /// is its mirror.
    /// </summary>
    public void SpawnHitEffectRightFist() {
        DoHitShake(AttackDirection.left);
        var hand = limbLookup.GetLimb(rightFistName);

        Instantiate(hitEffectPrefab, hand.position - cam.forward*15f,
            Quaternion.LookRotation(-charTrans.right, Vector3.up));
        PlayAssets(hitSounds, player);
    }

    public void SpawnHitEffectLeftFist() {
        DoHitShake(AttackDirection.right);
        var hand = limbLookup.GetLimb(leftFistName);

        Instantiate(hitEffectPrefab, hand.position - cam.forward*15f, Quaternion.LookRotation(charTrans.right, Vector3.up));
        PlayAssets(hitSounds, player);
    }

    /// <summary>
    /// The down and up variants face along world axes, with world right as the up hint.
    /// </summary>
    public void SpawnHitEffectDownLeftFist() {
        DoHitShake(AttackDirection.down);
        var hand = limbLookup.GetLimb(leftFistName);

        Instantiate(hitEffectPrefab, hand.position - cam.forward*15f, Quaternion.LookRotation(-Vector3.up, Vector3.right));
        PlayAssets(hitSounds, player);
    }
    
    public void SpawnHitEffectUpLeftFist() {
        DoHitShake(AttackDirection.up);
        var hand = limbLookup.GetLimb(leftFistName);

        Instantiate(hitEffectPrefab, hand.position - cam.forward*15f, Quaternion.LookRotation(Vector3.up, Vector3.right));
        PlayAssets(hitSounds, player);
    }

    private void PlayAssets(AudioAsset[] sounds, AudioPlayer player) {
        // Does nothing without a player or with an empty array; otherwise it plays one entry
        // picked at random.
        if (player != null && sounds.Length > 0) {
            player.PlayAsset(sounds.Random());
        }
    }

    // Invoked by animation event
    private void SpawnLandEffect() {
        // The land effect spawns only when a shaker is assigned, because its check sits inside the
        // shaker check.
        if (shaker != null) {
            shaker.DoPulseShake(heavyImpactShake);

            if (landEffect != null) {
                Instantiate(landEffect, landEffectPos.position, Quaternion.identity);
            }
        }
    }

    private void SetHitDir(string val) {
        // Enum.Parse needs an exact AttackDirection member name; any other string throws.
        hitDir = (AttackDirection) System.Enum.Parse(typeof(AttackDirection), val);
    }

    private void SetGetHitDir(string val) {
        // A value set here is replaced by the DamageInfo direction on the next melee hit.
        getHitDir = (AttackDirection) System.Enum.Parse(typeof(AttackDirection), val);
    }

    public void DoHitShake(AttackDirection dir) {
        if (shaker != null) {
            // The base magnitudes are saved so the distance scaling applies to this pulse only.
            // Without the restore below, repeated hits would shrink the shake every time.
            float hMagX = horizontalShake.xAxisSettings.magnitude;
            float hMagY = horizontalShake.yAxisSettings.magnitude;
            float hMagAngle = horizontalShake.angleSettings.magnitude;

            float vMagX = verticalShake.xAxisSettings.magnitude;
            float vMagY = verticalShake.yAxisSettings.magnitude;
            float vMagAngle = verticalShake.angleSettings.magnitude;

            if (useDistance) {
                // Example: with minShakeDist 10, maxShakeDist 40 and dist 30, clamp(20, 0, 40) =
                // 20 and 20/40 = 0.5, so shakeFrac is 0.5. A dist of 10 or less gives 1, and 50 or
                // more gives 0.
                shakeFrac = 1 - Mathf.Clamp(dist - minShakeDist, 0, maxShakeDist)/maxShakeDist;
                horizontalShake.xAxisSettings.magnitude = hMagX*shakeFrac;
                horizontalShake.yAxisSettings.magnitude = hMagY*shakeFrac;
                horizontalShake.angleSettings.magnitude = hMagAngle*shakeFrac;

                verticalShake.xAxisSettings.magnitude = vMagX*shakeFrac;
                verticalShake.yAxisSettings.magnitude = vMagY*shakeFrac;
                verticalShake.angleSettings.magnitude = vMagAngle*shakeFrac;
            }

            // Horizontal cases pick phase 0 or 0.5 and max angle +5 or -5 to set which way the
            // shake swings; none acts like right. Up and down use verticalShake as configured
            // apart from the scaling.
            switch (dir) {
                case AttackDirection.none:
                    horizontalShake.xAxisSettings.phaseOffset = 0.0f;
                    horizontalShake.angleSettings.maxAngle = 5.0f;
                    shaker.DoPulseShake(horizontalShake);
                    break;
                case AttackDirection.right:
                    horizontalShake.xAxisSettings.phaseOffset = 0.0f;
                    horizontalShake.angleSettings.maxAngle = 5.0f;
                    shaker.DoPulseShake(horizontalShake);
                    break;
                case AttackDirection.left:
                    horizontalShake.xAxisSettings.phaseOffset = 0.5f;
                    horizontalShake.angleSettings.maxAngle = -5.0f;
                    shaker.DoPulseShake(horizontalShake);
                    break;
                case AttackDirection.up:
                    shaker.DoPulseShake(verticalShake);
                    break;
                case AttackDirection.down:
                    shaker.DoPulseShake(verticalShake);
                    break;
                case AttackDirection.upleft:
                    horizontalShake.xAxisSettings.phaseOffset = 0.5f;
                    horizontalShake.angleSettings.maxAngle = 5.0f;
                    shaker.DoPulseShake(horizontalShake);
                    break;
                case AttackDirection.upright:
                    horizontalShake.xAxisSettings.phaseOffset = 0.0f;
                    horizontalShake.angleSettings.maxAngle = -5.0f;
                    shaker.DoPulseShake(horizontalShake);
                    break;
                case AttackDirection.downleft:
                    horizontalShake.xAxisSettings.phaseOffset = 0.5f;
                    horizontalShake.angleSettings.maxAngle = 5.0f;
                    shaker.DoPulseShake(horizontalShake);
                    break;
                case AttackDirection.downright:
                    horizontalShake.xAxisSettings.phaseOffset = 0.0f;
                    horizontalShake.angleSettings.maxAngle = -5.0f;
                    shaker.DoPulseShake(horizontalShake);
                    break;
                default:
                    break;
            }

            // Only the magnitudes are restored; phaseOffset and maxAngle keep the values just
            // written.
            horizontalShake.xAxisSettings.magnitude = hMagX;
            horizontalShake.yAxisSettings.magnitude = hMagY;
            horizontalShake.angleSettings.magnitude = hMagAngle;

            verticalShake.xAxisSettings.magnitude = vMagX;
            verticalShake.yAxisSettings.magnitude = vMagY;
            verticalShake.angleSettings.magnitude = vMagAngle;
        }
    }
}
