/*
 * Drives a character's melee attacks: a chained combo of standard punches and a hold-to-charge
 * punch. Each attack plays a start clip, resolves damage, then plays a hit or miss clip. Attack is
 * the input entry point and starts the DoAttack or DoChargeAttack coroutine; these fill the
 * current-set fields, call DetermineHitResult and raise CombatEvents notifications.
 * allowNextAttack is the press gate they all share: starting an attack clears it, and only
 * Attack(AttackType.NONE) sets it again. StopAttack cancels whatever is running and resets that
 * shared state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class A_Combat : MonoBehaviour
{		
	/// <summary>
	/// One combo step: the damage it deals, the clip played before the hit test, and the two clips
	/// chosen by its outcome.
	/// </summary>
	[Serializable]
	public class AttackAnimationSet
	{
		public DamageDescription damageDescription;
		public string startAnimation;
		public string hitAnimation;
		public string missAnimation;
	}
	
	/// <summary>
	/// The charge punch uses chargedDamageDescription only if chargeMagnitude reached 1 before
	/// release, otherwise unchargedDamageDescription.
	/// </summary>
	[Serializable]
	public class ChargedAnimationSet
	{
		public DamageDescription chargedDamageDescription;
		public DamageDescription unchargedDamageDescription;
		public string prechargeAnimation;
		public string chargeupAnimation;
		public string startAnimation;
		public string hitAnimation;
		public string missAnimation;
	}
	
	public Transform owner;
	public CombatEvents combatEvents;
	public EnemyAwarenessInput enemyAwareness;
	public Animation animator;	
	public AttackCollider attackCollider;
	public float timeToCharge = 1f;
	public float timeToDischarge = 0.25f;
	public AttackAnimationSet[] attackSequence;
	public ChargedAnimationSet chargeAnimationSet;
	
	private AttackAnimationSet currentAnimationSet;
	/// <summary>
	/// Follow-up set that DoAttack starts when the running set finishes; only OpenComboWindow
	/// clears it.
	/// </summary>
	private AttackAnimationSet nextAnimationSet;
	private int currentAnimationSetIndex = -1;
	/// <summary>
	/// False from the start of an attack until Attack(NONE) arrives, so each press must be preceded
	/// by a release; DoChargeAttack also waits on it to detect that release.
	/// </summary>
	private bool allowNextAttack = true;
	private string currentAnimation = string.Empty;
	private ChargedAnimationSet currentChargedAnimationSet;
	private DamageDescription currentDamageDescription;
	
	LimbLookup _limbLookup;

	private LimbLookup limbLookup
	{
		get
		{
			return _limbLookup = _limbLookup ?? Hierarchy.GetComponentInParents<LimbLookup>(transform);
		}
	}
	
	public bool isBusy
	{
		get
		{
			return currentAnimationSet != null || charging;
		}
	}

	public bool charging
	{
		get
		{
			return currentChargedAnimationSet != null;
		}
	}

	public bool comboWindow { get; private set; }
	public float chargeMagnitude { get; private set; }

	private void OnEnable()
	{
		combatEvents.onDamageReceived += OnDamageReceived;
	}

	private void OnDisable()
	{
		combatEvents.onDamageReceived -= OnDamageReceived;
	}
	
	public void Attack(AttackType attackType)
	{
		if (attackType == AttackType.NONE)
		{
			allowNextAttack = true;
		}
		else if (attackType == AttackType.STANDARD_PUNCH)
		{
			if (isBusy)
			{
				if (comboWindow && allowNextAttack)
				{
					// With three sets and current index 2, nextIndex is (2 + 1) % 3 = 0, so the
					// chain restarts at the first set.
					int nextIndex = (currentAnimationSetIndex + 1) % attackSequence.Length;
					nextAnimationSet = attackSequence[nextIndex];
					// Closing the window stops further presses during this step from replacing the
					// queued set.
					CloseComboWindow();
				}
			}
			else
			{
				StartCoroutine("DoAttack", attackSequence[0]);
			}
		}
		else if (attackType == AttackType.CHARGED_PUNCH)
		{
			if (!charging)
				StartCoroutine("DoChargeAttack", chargeAnimationSet);
		}
	}
	
	public void SetDamagePosition(string damagePosition)
	{
		currentAttackLimb = limbLookup.GetLimb(damagePosition);
	}
	
	private Transform currentAttackLimb;
	
	AttackDirection attackDir;
	
	public void SetHitDir(string dir)
	{
		attackDir = (AttackDirection)Enum.Parse(typeof(AttackDirection), dir);
	}
	
	/// <summary>
	/// The coroutines are stopped first so they cannot write state after it is reset below.
	/// </summary>
	public void StopAttack()
	{
		enemyAwareness.DispatchAttackStop();

		StopCoroutine("DoAttack");
		StopCoroutine("DoChargeAttack");
		
		if (!string.IsNullOrEmpty(currentAnimation))
		{
			// If the charge is released during chargeup, Charge hands over to Discharge so
			// chargeMagnitude decays instead of freezing.
			if (currentChargedAnimationSet != null && currentAnimation == currentChargedAnimationSet.chargeupAnimation)
			{
				combatEvents.OnChargeEnded();
				StopCoroutine("Charge");
				StartCoroutine("Discharge");
			}
			
			animator.Blend(currentAnimation, 0, 0.3f);
			currentAnimation = string.Empty;
			combatEvents.OnAttackEnded();
		}
		
		Attack(AttackType.NONE);
		
		currentAnimationSet = null;
		currentAnimationSetIndex = -1;
		
		CloseComboWindow();
		
		currentChargedAnimationSet = null;
		currentDamageDescription = null;
	}
	
	private IEnumerator DoAttack(AttackAnimationSet aas)
	{
		// A press that was not preceded by a release ends here without changing any state.
		if (!allowNextAttack)
		{
			yield break;
		}
		
		allowNextAttack = false;
		
		currentAnimationSet = aas;
		currentAnimationSetIndex = Array.IndexOf(attackSequence, aas);
		currentDamageDescription = aas.damageDescription;
		
		combatEvents.OnAttackStarted();
		
		StopCoroutine("ManageChargeWindow");
		
		string animation = aas.startAnimation;
		
		currentAnimation = animation;
		AnimationState anis = animator[animation];
		anis.weight = Mathf.Max(0.01f, anis.weight);
		// Restarting at normalized time 0 makes the wait below cover one full pass of the clip.
		anis.normalizedTime = 0f;
		animator.CrossFade(animation, 0.1f);
		
		// The wait ends when the clip stops or completes one pass, whichever comes first, so
		// looping clips still move on.
		while (animator.IsPlaying(animation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		// Damage lands at the end of the start clip; only MISS picks the miss clip, and every
		// other result uses the hit clip.
		HitResult result =  DetermineHitResult();

		switch (result)
		{
		case HitResult.MISS:
			animation = aas.missAnimation;
			break;
		case HitResult.BLOCKED:
		case HitResult.SUCCESS:
		default:
			animation = aas.hitAnimation;
			break;
		}
		
		currentAnimation = animation;
		anis = animator[animation];
		anis.normalizedTime = 0f;
		anis.weight = Mathf.Max(0.01f, anis.weight);
		animator.CrossFade(animation, 0f);
		
		while (animator.IsPlaying(animation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		currentAnimationSet = null;
		currentAnimationSetIndex = -1;
		
		CloseComboWindow();
		
		currentDamageDescription = null;
		combatEvents.OnAttackEnded();
				
		enemyAwareness.DispatchAttackStop();

		// A set queued during the combo window chains straight on; otherwise the last clip fades
		// out over 0.3 seconds.
		if (nextAnimationSet != null)
		{
			StartCoroutine("DoAttack", nextAnimationSet);
		}
		else
		{
			animator.Blend(animation, 0f, 0.3f);
		}
	}
	
	private IEnumerator DoChargeAttack(ChargedAnimationSet chas)
	{
		StopCoroutine("DoAttack");
				
		allowNextAttack = false;
		
		currentChargedAnimationSet = chas;

		combatEvents.OnAttackEnded();
		combatEvents.OnChargeStarted();
		
		string animation = chas.chargeupAnimation;
		
		currentAnimation = animation;
		AnimationState anis = animator[animation];
		anis.normalizedTime = 0f;
		anis.weight = Mathf.Max(0.01f, anis.weight);
		StartCoroutine("Charge");
		animator.CrossFade(animation, 0.1f);
		
		// Charging lasts until Attack(NONE) reopens the gate.
		while (!allowNextAttack)
		{
			yield return null;
		}

		StopCoroutine("Charge");
		
		// The description is chosen before Discharge starts, because Discharge overwrites
		// chargeMagnitude. With timeToCharge 1, a release after 0.6 seconds leaves about 0.6,
		// which selects the uncharged description.
		currentDamageDescription = chargeMagnitude >= 1f ? chas.chargedDamageDescription : chas.unchargedDamageDescription;
		StartCoroutine("Discharge");
		combatEvents.OnChargeEnded();
		combatEvents.OnAttackStarted();
		
		animation = chas.startAnimation;
		
		currentAnimation = animation;
		anis = animator[animation];
		anis.normalizedTime = 0f;
		anis.weight = Mathf.Max(0.01f, anis.weight);
		animator.CrossFade(animation, 0.2f);
		
		while (animator.IsPlaying(animation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}
		
		HitResult result =  DetermineHitResult();

		switch (result)
		{
		case HitResult.MISS:
			animation = chas.missAnimation;
			break;
		case HitResult.BLOCKED:
		case HitResult.SUCCESS:
		default:
			animation = chas.hitAnimation;
			break;
		}
		
		currentAnimation = animation;
		anis = animator[animation];
		anis.normalizedTime = 0f;
		anis.weight = Mathf.Max(0.01f, anis.weight);
		animator.CrossFade(animation, 0f);
		
		while (animator.IsPlaying(animation) && anis.normalizedTime < 1f)
		{
			yield return null;
		}

		animator.Blend(animation, 0, 0.3f);
		
		currentAnimationSet = null;
		currentAnimationSetIndex = -1;
		
		currentChargedAnimationSet = null;
		currentDamageDescription = null;
		currentAnimation = string.Empty;
		
		combatEvents.OnAttackEnded();
	}

	private IEnumerator ManageChargeWindow()
	{
		while (!allowNextAttack)
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// Raises chargeMagnitude from 0 towards 1 with the timer's progress over timeToCharge, ending
	/// at exactly 1.
	/// </summary>
	private IEnumerator Charge()
	{
		Timer t = new Timer(timeToCharge);
		chargeMagnitude = 0f;
		
		while (t)
		{
			chargeMagnitude = t.progress;
			yield return null;
		}
		
		chargeMagnitude = 1f;
	}
	
	private IEnumerator Discharge()
	{
		Timer t = new Timer(timeToDischarge);
		
		while (t)
		{
			chargeMagnitude = (1f - t.progress);
			yield return null;
		}
		
		chargeMagnitude = 0f;
	}
	
	/// <summary>
	/// Allows the next combo step to be queued and drops any set queued earlier.
	/// </summary>
	protected void OpenComboWindow()
	{
		comboWindow = true;
		nextAnimationSet = null;
		StopCoroutine("WaitAndCloseComboWindow");
	}

	protected void CloseComboWindow()
	{
		comboWindow = false;
	}
	
	private HitResult DetermineHitResult()
	{
		DamageInfo damageInfo = currentDamageDescription.GetDamageInfo(owner.gameObject);
		
		if (currentAttackLimb != null)
		{
			damageInfo.damagePosition = currentAttackLimb.position;
			currentAttackLimb = null;
		}
		
		damageInfo.attackDirection = attackDir;
		// Each hit in the returned list is reported through OnDamageDealt; a null list counts as a
		// miss.
		List<DamageInfo> hitInfo = attackCollider.DealDamage(damageInfo);
		
		if (hitInfo != null)
		{
			foreach (DamageInfo hi in hitInfo)
			{
				combatEvents.OnDamageDealt(hi);
			}
		}
		
		if (hitInfo == null)
			return HitResult.MISS;
		
		IEnumerable<HitResult> ress = hitInfo.Select(hi => hi.result);
		
		// Results are compared by their underlying enum value, so the highest value among all hits
		// wins; an empty list returns MISS.
		HitResult finalResult = HitResult.MISS;
		
		foreach (HitResult r in ress)
		{
			if (r > finalResult) 
				finalResult = r;
		}
		
		return finalResult;
	}

	private void OnDamageReceived(DamageInfo damageInfo)
	{
	}
}
