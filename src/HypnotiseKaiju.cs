/*
 * Takes over a kaiju spawned by attackWave. Its AI brain is disabled and its introduction
 * animation plays. It is then sprinted along curve while being snapped to the closest curve point.
 * Finally it is made to punch at the curve's end during a Timer of 5 seconds before the brain is
 * re-enabled. A non-null brain marks a subject under control, so a new spawn or the level phase
 * completing first stops the coroutine and returns control through HandBackControl.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// This is for when a kaiju is hypnotised in Mission 8.
/// </summary>
public class HypnotiseKaiju : MonoBehaviour
{
	public AttackWave attackWave;
	public LevelPhase levelPhase;
	
	FlockCreator _flock;
	GameObject subject;
	AI_Brain brain;
	BM_Introduction intro;
	
	FlockCreator flock
	{ get { return _flock ?? (_flock = Hierarchy.GetComponentWithTag<FlockCreator>("Managers")); } }

	bool isActive
	{ get { return brain != null; } }

	public CurveObject curve;
	
	void Start()
	{
		attackWave.combatantSpawnEvent.Subscribe( OnCombatantSpawned );
		levelPhase.onPhaseCompleted.Subscribe(OnPhaseCompleted);
	}

	/// <summary>
	/// Phase completion moves a controlled subject straight to the curve's end, facing along the
	/// curve's derivative there.
	/// </summary>
	void OnPhaseCompleted()
	{
		if(isActive)
		{
			StopCoroutine("ControlEntity");
			subject.transform.position = curve.curve.Evaluate(1.0f);
			subject.transform.forward = curve.curve.Derivative(1.0f);

			HandBackControl();
		}
	}

	void HandBackControl()
	{
		CombatInput combat = subject.GetComponentInChildren<CombatInput>();
		combat.SetAttackType(AttackType.NONE);

		brain.enabled = true;
		brain = null;

		intro.enabled = false;
	}
	
	/// <summary>
	/// A new spawn releases any current subject before taking over the new one, so only one kaiju
	/// is driven at a time.
	/// </summary>
	void OnCombatantSpawned(LivingEntity entity)
	{
		if(isActive)
		{
			StopCoroutine("ControlEntity");
			HandBackControl();
		}

		subject = entity.gameObject;
		intro = subject.GetComponentInChildren<BM_Introduction>();
		StartCoroutine("ControlEntity", subject);
	}
	
	IEnumerator ControlEntity(GameObject subject)
	{
		this.subject = subject;
		
		NavigationEntity entity = subject.GetComponentInChildren<NavigationEntity>();
		
		BrainLocation subjBrainLocation = subject.GetComponentInChildren<BrainLocation>();
		brain = subjBrainLocation.brain;
		brain.enabled = false;
		
		// get the animation
		A_Introduction introAction = intro.introAction;

		intro.enabled = true;

		// wait for one frame so the animation will start from the beginning again
		yield return null;
			
		AnimationState anis = introAction.animator[introAction.animation];
		while(introAction.animator.IsPlaying(introAction.animation) && anis.normalizedTime < 1.0f)
		{
			yield return null;
		}
			
		Debug.Log("Finished!!!!! " + introAction.animator.IsPlaying(introAction.animation));

		intro.enabled = false;

		MovementInput movement = subject.GetComponentInChildren<MovementInput>();
		movement.SetSprinting(true);

		FocusInput focus = subject.GetComponentInChildren<FocusInput>();
		
		float time = 0.0f;
		
		// Loops while the closest-point parameter is below 0.98; each frame the subject looks
		// along the flattened derivative and sprints forward.
		while(time < 0.98f)
		{
			Vector3 poc = curve.curve.ClosestPointOnCurve(entity.position, 300, out time );
			float tRep = time;

			Vector3 fwd = curve.curve.Derivative(tRep).normalized;
			fwd = Math.FlattenY(fwd);

			focus.SetLookDirection( fwd );
			movement.SetMovementVector(Vector3.forward);
			movement.SetSprinting(true);

			yield return null;

			// After the frame's movement, the subject is pulled back onto the curve at its closest
			// point.
			poc = curve.curve.ClosestPointOnCurve(entity.position, 300, out time);
			subject.transform.position = poc;
		}

		
		movement.SetMovementVector(Vector3.zero);
		movement.SetSprinting(false);

		CombatInput combat = subject.GetComponentInChildren<CombatInput>();

		Timer t = new Timer(5.0f);

		Vector3 mypos = curve.curve.Evaluate(1.0f);

		subject.transform.position = mypos;

		// Punch and no attack alternate frame by frame, with the position pinned at the curve's
		// end.
		while(t)
		{
			subject.transform.position = mypos;
			combat.SetAttackType(AttackType.STANDARD_PUNCH);
			yield return null;

			subject.transform.position = mypos;
			combat.SetAttackType(AttackType.NONE);
			yield return null;
		}

		combat.SetAttackType(AttackType.NONE);

		t = new Timer(1.0f);
		while(t)
		{
			yield return null;
		}

		brain.enabled = true;
		brain = null;
	}
}
