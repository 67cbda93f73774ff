using UnityEngine;
using System.Collections;

public class GetHitInput : BaseInput {
	/// <summary>
	/// The damage colliders to check for incoming hits.
	/// </summary>
	public DamageCollider[] damageColliders;
	
	public float stunChance;
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="GetHitInput"/> was damaged.
	/// </summary>
	/// <value><c>true</c> if was damaged; otherwise, <c>false</c>.</value>
	public bool wasDamaged {
		get {
			// Null means no hit in the current frame.
			return lastDamageInfo != null && lastDamageInfo.Value.result == HitResult.SUCCESS;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="GetHitInput"/> was blocked.
	/// </summary>
	/// <value><c>true</c> if was blocked; otherwise, <c>false</c>.</value>
	public bool wasBlocked {
		get {
			return lastDamageInfo != null && lastDamageInfo.Value.result == HitResult.BLOCKED;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="GetHitInput"/> was knocked down.
	/// </summary>
	/// <value><c>true</c> if was knocked down; otherwise, <c>false</c>.</value>
	public bool wasKnockedDown {
		get {
			// Knockdown and stun are only reported for successful hits, never for blocked ones.
			return wasDamaged && lastDamageInfo.Value.isKnockdown == true;
		}
	}

	public bool wasStunned {
		get {
			return wasDamaged && lastDamageInfo.Value.isStun == true;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="GetHitInput"/> was burned.
	/// </summary>
	/// <value><c>true</c> if was burned; otherwise, <c>false</c>.</value>
	public bool wasBurned {
		get {
			return wasDamaged && lastDamageInfo.Value.type == DamageType.FIRE;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="GetHitInput"/> was blasted.
	/// </summary>
	/// <value><c>true</c> if was blasted; otherwise, <c>false</c>.</value>
	public bool wasBlasted {
		get {
			return wasDamaged && lastDamageInfo.Value.type == DamageType.BLAST;
		}
	}
	
	/// <summary>
	/// Last Damage Info structure. Remembers DamageInfo from the last frame. Must be null most of the time.
	/// </summary>
	/// <value>The last damage info.</value>
	public DamageInfo? lastDamageInfo {
		get; private set;
	}
	
	#region HIT ROUTINES
	/// <summary>
	/// Subscribes to a hit event.
	/// </summary>
	private void OnEnable() {
		// Every array entry must be set; a null entry throws here, although OnDisable skips nulls.
		foreach(var k in damageColliders)
			k.onHit.Subscribe(OnHit);
	}
	
	/// <summary>
	/// Unsubscribes to a hit event.
	/// </summary>
	private void OnDisable() {
		foreach(var k in damageColliders)
			if(k != null)
				k.onHit.Unsubscribe(OnHit);
	}
	
	/// <summary>
	/// Called when a DamageCollider hits an enemy DamageCollider.
	/// </summary>
	/// <param name="damageInfo">Damage info.</param>
	private void OnHit(DamageInfo damageInfo) {
		// A critical hit turns, with the chance stunChance, into either a stun or a knockdown,
		// each half of the time; Random.Range with int bounds excludes the top value 2.
		if(damageInfo.isCritical && stunChance > 0f && Random.value <= stunChance) {
			int selectedStun = Random.Range(0, 2);
			damageInfo.isStun = selectedStun == 0;
			damageInfo.isKnockdown = !damageInfo.isStun;
		}
		lastDamageInfo = damageInfo;
		// Restarting makes sure the latest hit lasts one whole frame, even when several hits come
		// in one frame.
		StopCoroutine("ResetHit");
		StartCoroutine("ResetHit");
	}
	
	/// <summary>
	/// Resets the hit so the damageInfo doesn't get detected later in the game as well.
	/// Lasts for one frame.
	/// </summary>
	private IEnumerator ResetHit() {
		// adding some delay
		yield return null;		
		lastDamageInfo = null;
	}
	#endregion
}
