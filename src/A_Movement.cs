/*
 * Blends directional movement, sprint and idle clips each frame from a local-space movement
 * vector. MoveInDirection and Stop set the vector, while SetSprinting and SetCombatWeight start
 * coroutines that ease sprintMagnitude and combatWeight. Update turns all three into clip weights:
 * the two movement clips whose angles bracket the movement direction share the weight, and
 * combatWeight splits each clip between its normal and combat variant.
 */
using UnityEngine;
using System.Collections;
using System;

public class A_Movement : BaseAction
{	
	[Serializable]
	public class AnimationAngle
	{
		public string animation;
		public string combatAnimation;
		public float angle;
	}
	
	public Animation animator;
	public int movementAnimationLayer = 1;
	public AnimationAngle[] movementAnimations = new AnimationAngle[0];
	public string sprintAnimation;
	public string idleAnimation;
	public string combatIdleAnimation;

	public float toSprintDuration = 1f;
	public float fromSprintDuration = 1f;
	
	public float sprintMagnitude { get; private set; }
	public bool sprinting { get; private set; }
	public float movementMagnitude { get { return movementVector.magnitude; } }
	public float movementAngle { get; private set; }
	public float combatWeight { get; private set; }
	private float prevCombatWeight;
	
	public Vector3 movementVector { get; private set; }

	/// <summary>
	/// True when the vector's local z is below -0.5, that is when it points mostly backward.
	/// </summary>
	public bool potentiallyBlocking { get { return movementVector.z < -0.5f; } }

	protected void Awake()
	{
		// Sorting by ascending angle lets UpdateAnimation find the bracketing pair in a single
		// pass.
		Array.Sort(movementAnimations, (ma1, ma2) => ma1.angle.CompareTo(ma2.angle));
	}
	
	protected void Update()
	{
		UpdateAnimation();
	}
	
	public void Stop()
	{
		movementVector = Vector3.zero;
		SetSprinting(false);
	}
	
	public void MoveInDirection(Vector3 inputDirection)
	{
		// Bends the input towards straight ahead as sprint grows; at sprintMagnitude 1 the vector
		// is Vector3.forward whatever the input.
		movementVector = Vector3.Slerp(inputDirection, Vector3.forward, sprintMagnitude);
	}
	
	public void SetCombatWeight(float weight)
	{
		// Compared with the last requested target rather than the current weight, so repeated
		// calls do not restart the 0.75 s fade.
		if (weight == prevCombatWeight)
			return;

		prevCombatWeight = weight;

		StopCoroutine("FadeToCombatWeight");
		StartCoroutine("FadeToCombatWeight", weight);
	}
	
	private IEnumerator FadeToCombatWeight(float weight)
	{
		float start = combatWeight;
		Timer t = new Timer(0.75f);
		
		while (t)
		{
			combatWeight = Mathf.Lerp(start, weight, t.progress);
			yield return null;
		}
		
		combatWeight = weight;
	}
	
	private void UpdateAnimation()
	{
		float magnitude = movementVector.magnitude;
		
		if (magnitude > 0.001f)
		{
			// Below this length the previous angle is kept, so a stopped character blends with its
			// last heading.
			movementAngle = Math.SignedAngle(transform.forward, transform.TransformDirection(movementVector), transform.up);
		}
		
		AnimationAngle maBefore = null;
		AnimationAngle maOver = null;
		
		foreach (AnimationAngle ma in movementAnimations)
		{
			// Every clip is zeroed first so that only the bracketing pair carries weight
			// afterwards.
			animator.Blend(ma.animation, 0f, 0f);
			
			if (ma.combatAnimation != ma.animation && !string.IsNullOrEmpty(ma.combatAnimation))
			{
				animator.Blend(ma.combatAnimation, 0f, 0f);
			}
			
			// maOver becomes the first clip whose angle exceeds movementAngle, and maBefore the
			// last one before it. With angles -90, 0 and 90 and movementAngle 45, maBefore is 0,
			// maOver is 90, and over is (45 - 0) / (90 - 0) = 0.5, so each clip gets half the
			// weight.
			if (maOver == null && movementAngle < ma.angle)
				maOver = ma;
			
			if (maOver == null)
				maBefore = ma;
		}
		
		// Movement clips give up weight as sprint rises, and the sprint clip below takes it over.
		float realMagnitude = magnitude * (1f - sprintMagnitude);
		
		float over = (movementAngle - maBefore.angle) / (maOver.angle - maBefore.angle);
		
		if (maBefore.combatAnimation == maBefore.animation || string.IsNullOrEmpty(maBefore.combatAnimation))
		{
			animator.Blend(maBefore.animation, realMagnitude * (1f - over), 0);
		}
		else
		{
			animator.Blend(maBefore.animation, (1f - combatWeight) *realMagnitude * (1f - over), 0);
			animator.Blend(maBefore.combatAnimation, combatWeight * realMagnitude * (1f - over), 0);
		}
		
		if (maOver.combatAnimation == maOver.animation || string.IsNullOrEmpty(maOver.combatAnimation))
		{
			animator.Blend(maOver.animation, realMagnitude * over, 0);
		}
		else
		{
			animator.Blend(maOver.animation,(1f - combatWeight) * realMagnitude * over, 0);
			animator.Blend(maOver.combatAnimation, combatWeight * realMagnitude * over, 0);
		}
		
		animator.Blend(sprintAnimation, sprintMagnitude, 0);
		animator.SyncLayer(movementAnimationLayer);

		if (idleAnimation == combatIdleAnimation || string.IsNullOrEmpty(combatIdleAnimation))
		{
			animator.Blend(idleAnimation, 1, 0);
		}
		else
		{
			animator.Blend(idleAnimation, (1f - combatWeight), 0);
			animator.Blend(combatIdleAnimation, combatWeight, 0);
		}
	}
	
	public void SetSprinting(bool value)
	{
		if (sprinting != value)
		{
			sprinting = value;
			
			StopCoroutine("ToSprint");
			StartCoroutine("ToSprint", sprinting);
		}
	}
	
	private IEnumerator ToSprint(bool on)
	{
		float value = on ? 1f : 0f;
		float start = sprintMagnitude;
		// The duration scales with the distance left: going from 0.5 to 1 with toSprintDuration 1
		// takes 0.5 s.
		float duration = Mathf.Abs(value - start) * (on ? toSprintDuration : fromSprintDuration);
		
		Timer t = new Timer(duration);		
		while (t)
		{
			float val = Mathf.Lerp(start, value, t.progress);
			sprintMagnitude = val;
			yield return null;
		}
		
		sprintMagnitude = value;
	}

	protected void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;
		Gizmos.matrix = transform.localToWorldMatrix;
		GizmosUtils.DrawArrowXZ(Vector3.zero, movementVector * 500f, 30f, 50f);
	}
}
