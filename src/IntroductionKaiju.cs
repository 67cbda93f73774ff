/*
 * Plays an introduction for the first combatant spawned by attackWave. The level edge renderer is
 * hidden, the AI brain is disabled and movement is zeroed. After a half-second Timer the
 * BM_Introduction animation runs to its end. DoStopIntro then clears attack and movement input,
 * re-enables the brain and shows the level edge again three seconds later. Completion of
 * levelPhase cuts both waits short.
 */
using System.Collections;
using UnityEngine;

public class IntroductionKaiju : MonoBehaviour
{
	public AttackWave attackWave;
	public LevelPhase levelPhase;
	public Renderer levelEdgeRenderer;

	LivingEntity subject;
	AI_Brain brain;

	CombatInput combat;
	MovementInput movement;

	bool completed = false;
	
	void Start()
	{
		attackWave.combatantSpawnEvent.Subscribe( OnCombatantSpawned );
		levelPhase.onPhaseCompleted.Subscribe(OnCompleted);
	}

	void OnCompleted()
	{
		completed = true;
	}
	
	void OnCombatantSpawned(LivingEntity spawnee)
	{
		// Unsubscribing here means later spawns from the wave get no intro.
		attackWave.combatantSpawnEvent.Unsubscribe( OnCombatantSpawned );

		subject = spawnee;
		StartCoroutine("DoIntro");
	}

	IEnumerator DoIntro()
	{
		levelEdgeRenderer.enabled = false;

		brain = subject.GetComponentInChildren<BrainLocation>().brain;
		brain.enabled = false;

		movement = subject.GetComponentInChildren<MovementInput>();
		movement.SetMovementVector(Vector3.zero);

		combat = subject.GetComponentInChildren<CombatInput>();

		Timer t = new Timer(.5f,true);
		// Ends early once the phase has completed.
		while(t && !completed)
		{
			yield return null;
		}

		BM_Introduction intro = subject.GetComponentInChildren<BM_Introduction>();

		// get the animation
		A_Introduction introAction = intro.introAction;
		
		intro.enabled = true;
		
		// wait for one frame so the animation will start from the beginning again
		yield return null;
		
		AnimationState anis = introAction.animator[introAction.animation];

		while(introAction.animator.IsPlaying(introAction.animation) && anis.normalizedTime < 1.0f && !completed)
		{
			yield return null;
		}
		
		Debug.Log("Finished!!!!! " + introAction.animator.IsPlaying(introAction.animation));
		
		intro.enabled = false;

		combat.SetAttackType(AttackType.NONE);

		StopIntro();
	}

	void StopIntro()
	{
		// Stopping first keeps a single DoStopIntro running.
		StopCoroutine("DoStopIntro");
		StartCoroutine("DoStopIntro");
	}

	IEnumerator DoStopIntro()
	{
		combat.SetAttackType(AttackType.NONE);
		movement.SetMovementVector(Vector3.zero);
		brain.enabled = true;

		Timer t = new Timer(3.0f);
		while (t)
		{
			yield return null;
		}

		levelEdgeRenderer.enabled = true;
	}
}
