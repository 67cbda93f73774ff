/*
 * Builds the combat half of the game's scenes in code: kaiju, the player robot's fighting
 * components, and the special-move weapons the part bundle scenes place on their pieces. A kaiju
 * gets a root with a kinematic body, a hitbox and a claw, placeholder animation clips whose events
 * drive attacks and special moves, input and action components, an AI brain whose behaviours write
 * the inputs and a body brain whose behaviours turn those inputs into actions. RobotCombat builds
 * the same pattern for the player, split between the rig's root and its animated body. Clip and On
 * make the clips and their events, and objects spawned during play are given as builders through
 * Host.Asset. hitboxLayer links the kaiju hitboxes to the masks of missiles and strobes.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;
using Set = RobotComposer.SetType;

// The fight: the level's navigation, the managers the AI needs, the kaiju, the robot's combat parts and its weapons.
public static partial class GameScenes
{
	/// <summary>
	/// Kaiju hitboxes go on this layer, and missiles and strobes build their target mask as 1
	/// &lt;&lt; hitboxLayer, which is 256, the mask of this single layer.
	/// </summary>
	const int hitboxLayer = 8;

	// The navigation, the managers, and the refuges a panicking kaiju flees to.
	static void Arena()
	{
		GameObject mesh = Obj("NavigationMesh");
		mesh.Add<NavigationMesh>();
		// A single navigation polygon scaled to 200 by 200 across the ground; the two refuges
		// stand 60 to each side of the origin along z.
		Obj("Bay", null, mesh).Add<NavigationPolygon>().transform.localScale = new Vector3(200f, 1f, 200f);
		Obj("EntityManager", "EntityManager").Add<EntityManager>();
		Obj("HealthBarDrawer", "HealthBarDrawer").Add<HealthBarDrawer>();
		GameObject managers = Obj("Managers", "Managers");
		managers.Add<TargetBuildingAssignmentManager>();
		managers.Add<FlockCreator>();
		foreach (float z in new[] { -60f, 60f })
			Obj("Refuge", "Refuge").Posed(new Vector3(0f, 0f, z)).Add<NavigationPoint>();
	}

	// A test level: mission 1 with a Leatherback far ahead and a Sydney far behind, besides its Knifehead.
	public static void FightTest()
	{
		Mission1();
		Kaiju(Missions.Kaiju.Leatherback).Posed(new Vector3(0f, 0f, 90f), 180f);
		Kaiju(Missions.Kaiju.Sydney).Posed(new Vector3(0f, 0f, -90f));
	}

	// A clip of the given length; a walk clip moves the Pelvis bone by step each second.
	static AnimationClip Clip(string name, float length, WrapMode wrap = WrapMode.Once, Vector3 step = default)
	{
		// A curve is added for each non-zero axis only, and y is ignored. The curve runs linearly
		// from 0 to step times length: a 1-second walk at step 6 forward moves the Pelvis z from 0
		// to 6, and the 1-second sprint at 20 reaches 20.
		AnimationClip c = new AnimationClip { name = name, length = length, wrapMode = wrap };
		if (step.x != 0f)
			c.SetCurve("Pelvis", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, 0f, length, step.x * length));
		if (step.z != 0f)
			c.SetCurve("Pelvis", typeof(Transform), "localPosition.z", AnimationCurve.Linear(0f, 0f, length, step.z * length));
		return c;
	}

	/// <summary>
	/// Returns the clip it was given, so calls chain, as in the three ShootStrobe events of the
	/// strobe salvo clip.
	/// </summary>
	static AnimationClip On(this AnimationClip c, float time, string function, string arg = null)
	{
		c.AddEvent(new AnimationEvent { time = time, functionName = function, stringParameter = arg });
		return c;
	}

	/// <summary>
	/// Appends the four walk clips and idle to the caller's list and returns the angle table.
	/// walk_back is listed at both ends, at -181 and 181, so the table reaches a little past a half
	/// turn each way. The kaiju walk at 6 and the robot at 8.
	/// </summary>
	static A_Movement.AnimationAngle[] Walks(float speed, List<AnimationClip> clips)
	{
		clips.Add(Clip("walk", 1f, WrapMode.Loop, Vector3.forward * speed));
		clips.Add(Clip("walk_back", 1f, WrapMode.Loop, -Vector3.forward * speed));
		clips.Add(Clip("walk_left", 1f, WrapMode.Loop, -Vector3.right * speed));
		clips.Add(Clip("walk_right", 1f, WrapMode.Loop, Vector3.right * speed));
		clips.Add(Clip("idle", 2f, WrapMode.Loop));
		return new[]
		{
			new A_Movement.AnimationAngle { animation = "walk_back", angle = -181f }, new A_Movement.AnimationAngle { animation = "walk_left", angle = -90f },
			new A_Movement.AnimationAngle { animation = "walk", angle = 0f }, new A_Movement.AnimationAngle { animation = "walk_right", angle = 90f },
			new A_Movement.AnimationAngle { animation = "walk_back", angle = 181f }
		};
	}

	// Mission 1's kaiju.
	public static GameObject Kaiju()
	{
		// With no kind given, the Knifehead is built.
		return Kaiju(Missions.Kaiju.Knifehead);
	}

	// A kaiju of the kind: its body (health, hitbox, claw, actions, the kind's special attack) with an AI brain that
	// targets the player (and flees when a hit panics it) and a body brain that turns the inputs into actions.
	public static GameObject Kaiju(Missions.Kaiju kind)
	{
		// The body is kinematic, so physics forces do not move it; RMCComputer applies the pelvis
		// motion to the root further down.
		GameObject root = Obj(kind.ToString());
		root.Add<Rigidbody>(r => r.isKinematic = true);
		root.Add<DebugMovement>();
		Transform pelvis = Obj("Pelvis", null, root).transform;
		Renderer graphic = Obj("Mesh", null, root).Add<MeshRenderer>();
		GameObject hitbox = Obj("Hitbox", null, root);
		// The hitbox is on hitboxLayer, the layer the missiles and strobes aim at.
		hitbox.layer = hitboxLayer;
		// The hull spans 0 to 8 in height and 4 across. The claw is a trigger box spanning 0 to 8
		// forward, with the hull on its ignore list so the claw does not strike its own kaiju.
		BoxCollider hull = hitbox.Add<BoxCollider>(b => { b.center = new Vector3(0f, 4f, 0f); b.size = new Vector3(4f, 8f, 4f); });
		DamageCollider damage = hitbox.Add<DamageCollider>();
		hitbox.Add<TestKaijuPunchSound>(t => { t.myDamageCollider = damage; t.punchImpactSounds = new[] { Sound("punch_impact") }; });
		GameObject claw = Obj("Claw", null, root);
		claw.Add<BoxCollider>(b => { b.isTrigger = true; b.center = new Vector3(0f, 4f, 4f); b.size = new Vector3(4f, 8f, 8f); });
		AttackCollider attack = claw.Add<AttackCollider>(a => { a.owner = root.transform; a.ignoreColliders = new Collider[] { hull }; });

		// The attack start is dispatched 0.1 s into the 0.6-second attack clip.
		List<AnimationClip> clips = new List<AnimationClip>
		{
			Clip("attack", 0.6f).On(0.1f, "DispatchAttackStart"), Clip("attack_hit", 0.4f), Clip("attack_miss", 0.4f),
			Clip("gethit", 0.5f), Clip("knockdown", 1f), Clip("standup", 1f), Clip("stunned", 1.5f), Clip("death", 2f)
		};
		// Walks adds its clips to this same list before the Animation component takes it.
		A_Movement.AnimationAngle[] walks = Walks(6f, clips);
		Animation anim = root.Add<Animation>(a => a.clips = clips);
		// Attackers aim at the hitbox object rather than at the root.
		LivingEntity entity = root.Add<LivingEntity>(e => { e._type = EntityType.Kaiju; e.targetPoint = hitbox.transform; });
		HealthStatus health = root.Add<HealthStatus>(h => h.damageColliders = new[] { damage });
		root.Add<HealthBar>(h => h.status = health);
		NavigationEntity nav = root.Add<NavigationEntity>();
		BrainLocation location = root.Add<BrainLocation>();
		// The kaiju targets only entities of type Player, and no scoring modifiers change the
		// choice.
		CombatTargeting targeting = root.Add<CombatTargeting>(t =>
		{
			t.opponentTypes = new[] { EntityType.Player };
			t.scoringModifiers = new TargetScoringModifier[0];
		});
		TravelTargeting travel = root.Add<TravelTargeting>();
		MovementInput move = root.Add<MovementInput>();
		FocusInput focus = root.Add<FocusInput>();
		EnemyAwarenessInput awareness = root.Add<EnemyAwarenessInput>(a =>
		{
			a.opponentType = EntityType.Player;
			a.entity = entity;
			// Combat stance starts within 30 and passive stance within 40.
			a.gotoCombatStanceRange = new Range(0f, 30f);
			a.gotoPassiveStanceRange = new Range(0f, 40f);
		});
		CombatInput combat = root.Add<CombatInput>(c => { c.entity = entity; c.enemyAwareness = awareness; });
		// A stun chance of 1.
		GetHitInput hits = root.Add<GetHitInput>(h => { h.damageColliders = new[] { damage }; h.stunChance = 1f; });
		EnemySpecialMoveInput specialInput = root.Add<EnemySpecialMoveInput>();
		// A single melee range, with a sweet spot at 6 and a maximum of 9; the claw's box reaches
		// 8 ahead.
		RangeDefinitions ranges = root.Add<RangeDefinitions>(r => r.rangeDefinitions = new List<RangeDefinitions.RangeDefinition>
		{
			new RangeDefinitions.RangeDefinition { rangeType = RangeDefinitions.RangeDefinitionType.melee, sweetRange = 6f, maxRange = 9f }
		});
		TargetInput targets = root.Add<TargetInput>(t => t.enemyType = EntityType.Player);
		A_Movement movement = root.Add<A_Movement>(m => { m.animator = anim; m.movementAnimations = walks; m.idleAnimation = "idle"; });
		A_Focus look = root.Add<A_Focus>(f => { f.rootTransform = root.transform; f.animator = anim; });
		CombatEvents events = root.Add<CombatEvents>();
		A_Combat fight = root.Add<A_Combat>(c =>
		{
			c.owner = root.transform;
			c.combatEvents = events;
			c.enemyAwareness = awareness;
			c.animator = anim;
			c.attackCollider = attack;
			c.attackSequence = new[] { new A_Combat.AttackAnimationSet { damageDescription = new DamageDescription(), startAnimation = "attack", hitAnimation = "attack_hit", missAnimation = "attack_miss" } };
		});
		A_GetHit getHit = root.Add<A_GetHit>(g => { g.animator = anim; g.hitAnimations = new[] { "gethit" }; g.directionalHitAnims = new A_GetHit.AttackDirectionHitAnim[0]; g.combatEvents = events; });
		A_GetHitKnockdown knockdown = root.Add<A_GetHitKnockdown>(k => { k.animator = anim; k.knockdownAnimation = "knockdown"; k.standupAnimation = "standup"; });
		A_GetHitStunned stunned = root.Add<A_GetHitStunned>(s => { s.animator = anim; s.stunnedAnimation = "stunned"; });
		A_Death death = root.Add<A_Death>(d => d.properties = root.Add<AnimationProperties>(p => p.anim = anim));
		EnemySpecialMoveManager specials = root.Add<EnemySpecialMoveManager>(m => m.targeting = targets);
		List<DamageModifier> modifiers = new List<DamageModifier>();
		A_EnemySpecialAttack special = null;
		// Knifehead's dive: waterAttack sends DoDiveHit 0.5 s in, the dive is allowed between 4
		// and 40, and its DivingModifier goes onto the hitbox and into the modifier list.
		if (kind == Missions.Kaiju.Knifehead)
		{
			clips.Add(Clip("dive", 1f, WrapMode.ClampForever));
			clips.Add(Clip("waterAttack", 1.2f, WrapMode.ClampForever).On(0.5f, "SpecialMove", "DoDiveHit"));
			special = root.Add<KaijuKnifeheadDive>(d =>
			{
				d.animator = anim;
				d.range = new Range(4f, 40f);
				d.maxDotAngle = 2f;
				d.damageRange = new Range(0f, 10f);
				d.specialMoveManager = specials;
				d.focusAction = look;
				d.graphic = graphic;
				d.navigationEntity = nav;
				d.pathing = new NavigationPathing { entity = nav };
				d.ownEntity = entity;
				modifiers.Add(hitbox.Add<DivingModifier>(m => m.diveAction = d));
			});
		}
		else if (kind == Missions.Kaiju.Leatherback)
		{
			// The electric sacks charge, then discharge a pulse that hits the player within 15.
			clips.Add(Clip("special_electric", 3f, WrapMode.ClampForever).On(0.2f, "SpecialMove", "OnCharge").On(2.2f, "SpecialMove", "OnDischarge").On(2.3f, "SpecialMove", "DoHit"));
			// The sacks sit 6 above the root and are where the pulses spawn; one particle system
			// serves as all three of the effect's systems.
			GameObject sacks = Obj("Sacks", null, root).Posed(Vector3.up * 6f);
			ParticleSystem sparks = sacks.Add<ParticleSystem>();
			special = root.Add<KaijuLeatherbackElectric>(e =>
			{
				e.animator = anim;
				e.range = new Range(0f, 15f);
				e.maxDotAngle = 2f;
				e.kaijuSounds = SpecialSounds(root);
				e.pulseEffect = sacks.Add<EnergyPulseAttackEffect>(p =>
				{
					p.sys1 = p.sys2 = p.sys3 = sparks;
					p.sys1Max = 4f;
					p.shockPlane = Host.Asset(ShockRing);
					p.shockFlash = Host.Asset(() => Obj("ShockFlash"));
					// Three pulses 0.2 s apart, so the last starts 0.4 s after the first.
					p.pulses = 3;
					p.pulseInterval = 0.2f;
					p.pulseSpawnPos = sacks.transform;
					p.specialMoveElectric = e;
				});
			});
		}
		else if (kind == Missions.Kaiju.Sydney)
		{
			// The spit: goo balls from the mouth (G shoots them too), acid damage to the player within 30 ahead.
			clips.Add(Clip("special_spit_start", 1f, WrapMode.ClampForever).On(0.1f, "SpecialMove", "OnSpitStart").On(0.9f, "SpecialMove", "DisableFocus"));
			clips.Add(Clip("special_spit_goo", 2f, WrapMode.ClampForever).On(0.1f, "SpecialMove", "OnSpitGoo").On(0.6f, "SpecialMove", "DoHit").On(1.9f, "SpecialMove", "OnSpitEnd"));
			special = root.Add<KaijuSydneySpit>(s =>
			{
				s.animator = anim;
				s.range = new Range(0f, 30f);
				// Sydney's spit accepts a maxDotAngle of 0.5, where the other two specials use 2.
				s.maxDotAngle = 0.5f;
				s.kaijuSounds = SpecialSounds(root);
				s.specialMoveManager = specials;
				s.focusAction = look;
				s.shooter = Obj("Mouth", null, root).Posed(new Vector3(0f, 7f, 3f)).Add<ShootPhysicsBalls>(b => { b.ball = Host.Asset(GooBall); b.explosionPos = root.transform; });
			});
		}
		// Only a kind that built a special attack registers it, in slot 0; any other kind ends up
		// with no special attacks.
		if (special != null)
			specials.specialAttacks.Add(new EnemySpecialMoveManager.SpecialAttackBind { attack = special, attackType = A_EnemySpecialAttack.AttackType.Slot_0 });
		// The kaiju applies root motion to its own transform; the robot instead leaves its
		// RMCComputer to the character controller.
		root.Add<RMCComputer>(r => { r.pelvis = pelvis; r.applyMotionToRootTransform = true; });
		// Appended last, so Knifehead's modifiers are the dive modifier and then this one, and
		// every other kind has this one alone; it multiplies by 1.5 for the Player type.
		modifiers.Add(hitbox.Add<DM_MultiplyForType>(m => { m.type = EntityType.Player; m.damageMultiplier = 1.5f; }));
		damage.modifiers = modifiers.ToArray();
		// The panic input watches the same damage collider, and the flee behaviour reads it.
		PanicInput panic = root.Add<PanicInput>(p => p.damageColliders = new[] { damage });

		// The AI brain lives on its own child, and BrainLocation on the root points to it.
		GameObject ai = Obj("AI", null, root);
		location.brain = ai.Add<AI_Brain>();
		GameObject attackPlayer = Obj("AttackPlayer", null, ai);
		attackPlayer.Add<AI_BG_AttackPlayer>();
		NavigationPathing pathing = new NavigationPathing { entity = nav };
		AI_B_Flee flee = attackPlayer.Add<AI_B_Flee>(b => b.panicInput = panic);
		attackPlayer.Add<AI_B_EnemySpecialAttack>(b =>
		{
			b.combatTargeting = targeting;
			b.travelTargeting = travel;
			b.focusInput = focus;
			b.specialMoveManager = specials;
			b.specialMoveInput = specialInput;
			b.initialWait = 0f;
			// Cooldown minimum and maximum are equal, so the wait is fixed: 20 s for Knifehead, 10
			// s for the others, with no initial wait.
			b.cooldownMin = b.cooldownMax = kind == Missions.Kaiju.Knifehead ? 20f : 10f;
		});
		attackPlayer.Add<AI_B_AttackTarget>(b =>
		{
			b.combatTargeting = targeting;
			b.travelTargeting = travel;
			b.combatInput = combat;
			b.focusInput = focus;
			b.rangeDefinitions = ranges;
			b.rangeType = RangeDefinitions.RangeDefinitionType.melee;
		});
		// Flee is one of the move-to-target behaviours too, so all three get the same pathing,
		// inputs, targeting and melee range.
		foreach (AI_B_MoveToTarget b in new AI_B_MoveToTarget[] { flee, attackPlayer.Add<AI_B_MoveToClosest>(), attackPlayer.Add<AI_B_MoveToAttackRange>() })
		{
			b.pathingInfo = pathing;
			b.movementInput = move;
			b.focusInput = focus;
			b.combatTargeting = targeting;
			b.travelTargeting = travel;
			b.rangeDefinitions = ranges;
			b.rangeType = RangeDefinitions.RangeDefinitionType.melee;
		}

		// The body brain's behaviours read the inputs the AI writes and drive the actions built
		// above.
		GameObject body = Obj("Body", null, root);
		body.Add<AI_Brain>();
		body.Add<AI_BehaviourGroup>();
		body.Add<BM_Death>(b => { b.health = health; b.death = death; });
		body.Add<BM_EnemySpecialAttack_Execute>(b => { b.specialMoveManager = specials; b.specialMoveInput = specialInput; b.focusInput = focus; b.focusAction = look; });
		body.Add<BM_EnemySpecialAttack_Activate>(b => { b.specialMoveManager = specials; b.specialMoveInput = specialInput; });
		body.Add<BM_TakeHitKnockdown>(b => { b.hitInput = hits; b.knockdownAction = knockdown; });
		body.Add<BM_TakeHitStunned>(b => { b.hitInput = hits; b.stunnedAction = stunned; });
		body.Add<BM_IdleWhenPlayerSpecialMove>();
		body.Add<BM_TakeHit>(b => { b.hitInput = hits; b.hitAction = getHit; });
		body.Add<BM_Attack>(b => { b.combatInput = combat; b.focusInput = focus; b.combatAction = fight; b.focusAction = look; });
		body.Add<BM_Move>(b => { b.movementInput = move; b.focusInput = focus; b.movementAction = movement; b.focusAction = look; });
		return root;
	}

	// Called by the robot rig's builder: what the player's robot moves and fights with. On the rig's root (the object
	// the spawn places) the entity, its navigation, the character controller that the root motion moves, the input with
	// its controllers and the brain; on the animated body the animation, the receivers of its clips' events and the rest.
	static void RobotCombat(GameObject rig, GameObject root)
	{
		// The combo window opens 0.1 s into punch_a_hit, and each sidestep becomes interruptible
		// 0.3 s into its 0.5 s.
		List<AnimationClip> clips = new List<AnimationClip>
		{
			Clip("pose_guard", 1f, WrapMode.ClampForever), Clip("pose_victory", 1f, WrapMode.ClampForever), Clip("pose_launch", 1f, WrapMode.ClampForever),
			Clip("punch_a", 0.4f).On(0.05f, "DispatchAttackStart"), Clip("punch_a_hit", 0.3f).On(0.1f, "OpenComboWindow"), Clip("punch_a_miss", 0.3f),
			Clip("punch_b", 0.4f).On(0.05f, "DispatchAttackStart"), Clip("punch_b_hit", 0.3f), Clip("punch_b_miss", 0.3f),
			Clip("charge_up", 1f, WrapMode.ClampForever), Clip("charge_punch", 0.5f).On(0.05f, "DispatchAttackStart"), Clip("charge_hit", 0.4f), Clip("charge_miss", 0.4f),
			Clip("block", 1f, WrapMode.Loop), Clip("sidestep_left", 0.5f).On(0.3f, "SetSidestepInterruptable"), Clip("sidestep_right", 0.5f).On(0.3f, "SetSidestepInterruptable"),
			Clip("sprint_attack", 0.5f), Clip("sprint_attack_hit", 0.4f), Clip("gethit", 0.4f), Clip("gethit_blocked", 0.3f), Clip("knockdown", 1f),
			Clip("standup", 1f), Clip("stunned", 1.2f), Clip("gethit_akm", 0.5f), Clip("death", 2f), Clip("sprint", 1f, WrapMode.Loop, Vector3.forward * 20f),
			Clip("special_headwrecker", 1.5f, WrapMode.ClampForever).On(0.8f, "SpecialMove", "DoHit"),
			Clip("special_StrobeSalvo", 2f, WrapMode.ClampForever).On(0.6f, "SpecialMove", "ShootStrobe").On(0.9f, "SpecialMove", "ShootStrobe").On(1.2f, "SpecialMove", "ShootStrobe"),
			Clip("special_OrbitalGuillotine", 1.5f, WrapMode.ClampForever).On(0.3f, "SpecialMove", "ExtendSword").On(0.7f, "SpecialMove", "DoHit").On(1.1f, "SpecialMove", "WithdrawSword"),
			Clip("special_PulseGauntlet", 2f, WrapMode.ClampForever).On(0.2f, "SpecialMove", "Charge").On(1.2f, "SpecialMove", "Blast").On(1.25f, "SpecialMove", "DoHit").On(1.7f, "SpecialMove", "EndBlast"),
			Clip("Special_AKMChestLauncher", 2.5f, WrapMode.ClampForever).On(0.3f, "SpecialMove", "OpenHatch").On(0.8f, "SpecialMove", "LaunchMissile")
				.On(1.1f, "SpecialMove", "LaunchMissile").On(1.4f, "SpecialMove", "LaunchMissile").On(2f, "SpecialMove", "CloseHatch"),
			Clip("Special_Incineration", 3f, WrapMode.ClampForever).On(0.5f, "SpecialMove", "StartEmit").On(2.5f, "SpecialMove", "EndEmit")
		};
		A_Movement.AnimationAngle[] walks = Walks(8f, clips);
		Animation anim = root.Add<Animation>(a => a.clips = clips);
		// The pelvis is created here under the animated body; the motion is managed externally,
		// through CharacterControllerRMC on the rig.
		RMCComputer motion = root.Add<RMCComputer>(r => { r.pelvis = Obj("Pelvis", null, root).transform; r.isManagedExternally = true; });
		// The controller is the robot's body too: hits reach the hitbox under it (a second collider would take each twice).
		CharacterController controller = rig.Add<CharacterController>(c => { c.center = new Vector3(0f, 3f, 0f); c.height = 6f; c.radius = 1f; });
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		rig.layer = 2;
		rig.Add<CharacterControllerRMC>(c => { c.rootMotion = motion; c.characterController = controller; });
		A_Movement movement = root.Add<A_Movement>(m => { m.animator = anim; m.movementAnimations = walks; m.idleAnimation = "idle"; m.sprintAnimation = "sprint"; });
		// The entity is on the rig, but attackers aim at the animated body.
		LivingEntity entity = rig.Add<LivingEntity>(e => { e._type = EntityType.Player; e.targetPoint = root.transform; });
		rig.Add<NavigationEntity>();
		rig.Add<PlayerInput>();
		MovementInput move = root.Add<MovementInput>();
		A_Focus look = root.Add<A_Focus>(f => f.rootTransform = rig.transform);
		FocusInput focus = root.Add<FocusInput>();

		GameObject hitbox = Obj("Hitbox", null, root);
		DamageCollider damage = hitbox.Add<DamageCollider>();
		root.Add<HealthStatus>(h => h.damageColliders = new[] { damage });
		// The fist is a trigger box from 1 to 7 ahead and 1 to 5 high; it ignores the robot's own
		// controller.
		GameObject fist = Obj("Fist", null, root);
		fist.Add<BoxCollider>(b => { b.isTrigger = true; b.center = new Vector3(0f, 3f, 4f); b.size = new Vector3(3f, 4f, 6f); });
		AttackCollider attack = fist.Add<AttackCollider>(a => { a.owner = rig.transform; a.ignoreColliders = new Collider[] { controller }; });
		TargetInput targets = root.Add<TargetInput>();

		CombatEvents events = root.Add<CombatEvents>();
		// The combat log and the stance (the animator's combat mode while a kaiju is near and in front), both on from the
		// game's start.
		GameObject stance = Obj("CombatAwareness", null, root);
		stance.Add<JaegerCombatAwareness>();
		// The same ranges and minimum dot product, 0-20 for combat, 0-30 for passive and 0.3, are
		// given to the awareness input below.
		stance.Add<JaegerAssumeCombatStance>(s => { s.gotoCombatStanceRange = new Range(0f, 20f); s.gotoPassiveStanceRange = new Range(0f, 30f); s.minimumDotForCombatStance = 0.3f; });
		EnemyAwarenessInput awareness = root.Add<EnemyAwarenessInput>(a =>
		{
			a.entity = entity;
			a.gotoCombatStanceRange = new Range(0f, 20f);
			a.gotoPassiveStanceRange = new Range(0f, 30f);
			a.minimumDotForCombatStance = 0.3f;
		});
		CombatInput combat = root.Add<CombatInput>(c => { c.entity = entity; c.enemyAwareness = awareness; });
		SpecialMoveInput specialInput = root.Add<SpecialMoveInput>();
		GetHitInput hits = root.Add<GetHitInput>(h => h.damageColliders = new[] { damage });
		// Local helper for a damage description with an amount and an optional critical flag.
		DamageDescription Hit(float amount, bool critical = false)
		{
			return new DamageDescription { damageAmount = amount, isCritical = critical };
		}
		A_Combat fight = root.Add<A_Combat>(c =>
		{
			c.owner = rig.transform;
			c.combatEvents = events;
			c.enemyAwareness = awareness;
			c.animator = anim;
			c.attackCollider = attack;
			// Both punches deal 10; the charged punch deals 20 and is critical, while an uncharged
			// one deals 12.
			c.attackSequence = new[]
			{
				new A_Combat.AttackAnimationSet { damageDescription = Hit(10f), startAnimation = "punch_a", hitAnimation = "punch_a_hit", missAnimation = "punch_a_miss" },
				new A_Combat.AttackAnimationSet { damageDescription = Hit(10f), startAnimation = "punch_b", hitAnimation = "punch_b_hit", missAnimation = "punch_b_miss" }
			};
			c.chargeAnimationSet = new A_Combat.ChargedAnimationSet
			{
				chargedDamageDescription = Hit(20f, true), unchargedDamageDescription = Hit(12f), chargeupAnimation = "charge_up",
				startAnimation = "charge_punch", hitAnimation = "charge_hit", missAnimation = "charge_miss"
			};
		});
		A_Block block = root.Add<A_Block>(b => { b.animator = anim; b.blockAnimation = "block"; });
		A_Sidestep sidestep = root.Add<A_Sidestep>(s => { s.animator = anim; s.sidestep_Left = "sidestep_left"; s.sidestep_Right = "sidestep_right"; });
		A_SprintAttack sprintAttack = root.Add<A_SprintAttack>(a =>
		{
			a.animator = anim;
			a.owner = rig.transform;
			a.attackCollider = attack;
			a.combatEvents = events;
			// The sprint attack deals 15 of type SPRINT and knocks down.
			a.attackSequence = new A_SprintAttack.AttackAnimationSet { damageDescription = new DamageDescription { type = DamageType.SPRINT, damageAmount = 15f, isKnockdown = true }, startAnimation = "sprint_attack", hitAnimation = "sprint_attack_hit" };
		});
		A_GetHit getHit = root.Add<A_GetHit>(g => { g.animator = anim; g.hitAnimations = new[] { "gethit" }; g.directionalHitAnims = new A_GetHit.AttackDirectionHitAnim[0]; g.combatEvents = events; });
		A_GetHitBlocked blocked = root.Add<A_GetHitBlocked>(g => { g.animator = anim; g.hitAnimations = new[] { "gethit_blocked" }; g.combatEvents = events; });
		A_GetHitKnockdown knockdown = root.Add<A_GetHitKnockdown>(k => { k.animator = anim; k.knockdownAnimation = "knockdown"; k.standupAnimation = "standup"; });
		A_GetHitStunned stunned = root.Add<A_GetHitStunned>(s => { s.animator = anim; s.stunnedAnimation = "stunned"; });
		A_Blasted blasted = root.Add<A_Blasted>(b => b.animator = anim);
		A_Death death = root.Add<A_Death>(d => d.properties = root.Add<AnimationProperties>(p => p.anim = anim));
		// Dash works through a Mecanim Animator and its parameter manager, separate from the
		// legacy Animation used by the other actions.
		A_Dash dash = root.Add<A_Dash>(d => d.parameterManager = root.Add<CharacterMecanimParameterManager>(p => p.animator = root.Add<Animator>()));
		root.Add<JaegerDashInput>(j => j.actionDash = dash);
		SpecialMoveManager specials = root.Add<SpecialMoveManager>(m => { m.targetting = targets; m.movementAction = movement; });
		root.Add<SpecialMoveCharger>(c => { c.specialMoveManager = specials; c.combatEvents = events; });
		Obj("Headwrecker", null, root).Add<Headwrecker>(h => { h.name = "headwrecker"; h.icon = Tex("icon_headwrecker"); });
		// The pulse gauntlet on the right fist (its beam, charge particles and light), not a part of its own.
		GameObject gauntlet = Obj("PulseGauntlet", null, root).Posed(new Vector3(1.5f, 4f, 2f));
		gauntlet.Add<ParticleSystem>();
		gauntlet.Add<PulseGauntlet>(p =>
		{
			p.name = "pulsegauntlet";
			p.icon = Tex("icon_pulsegauntlet");
			p.slotNumber = 2; // after the head wrecker until the weapon manager numbers the slots
			p.chargeFx = gauntlet;
			p.light = gauntlet.Add<Light>();
			p.beamPos = gauntlet.transform;
			// The charge shakes at magnitude 0.2 and the blast at 1.
			p.chargesettings = Shake(0.2f);
			p.settings = Shake(1f);
			// The beam is spawned from this builder and drawn with an additive particle shader.
			p.beam = Host.Asset(() =>
			{
				GameObject beam = Obj("PlasmaBeam");
				beam.Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Particles/Additive")));
				beam.Add<PLasmaBeam>(b => b.trans = beam.transform);
				return beam;
			});
		});
		// The developers' camera behind the robot, turning with it.
		GameObject view = Obj("DebugCamera", null, root).Posed(new Vector3(0f, 10f, -20f));
		view.Add<Camera>();
		view.Add<DebugCamFollow>(d => d.target = root.transform);
		// The camera the special moves cut to (the first camera script under the robot): near, behind and to the side of
		// the animated body, looking past its chest at what the move hits.
		Obj("MoveCamera", null, rig).Add<CameraThirdPerson>(c => { c.target = root.transform; c.positionOffset = new Vector3(6f, 6f, -10f); c.aimOffset = new Vector3(0f, 4f, 4f); });
		// The death camera: when the mission fails it pans out from behind the robot, looking down at it.
		GameObject deathView = Obj("DeathCamera", null, rig);
		CameraPanToTarget pan = deathView.Add<CameraPanToTarget>(c =>
		{
			c.origin = Obj("From", null, deathView).Posed(new Vector3(0f, 8f, -12f), 0f, 20f).transform;
			c.destination = Obj("To", null, deathView).Posed(new Vector3(0f, 20f, -30f), 0f, 30f).transform;
			// The pan lasts 3 s, the same length as the cutscene's single shot below.
			c.duration = 3f;
		});
		deathView.Add<StartDeathCamOnDeath>(d =>
		{
			// The HealthStatus found here is the one added to the animated body earlier.
			d.healthStatus = root.GetComponent<HealthStatus>();
			d.capatota = pan;
			d.deathScene = deathView.Add<Cutscene>(c => c.shots = new List<CameraShot> { new CameraShot { cameraScript = pan, shotDuration = 3f } });
		});
		// Added disabled.
		root.Add<TestHealthBar>(t => { t.healthStatus = root.GetComponent<HealthStatus>(); t.enemyAwarenessInput = awareness; t.enabled = false; });
		SprintAttackInput sprintInput = root.Add<SprintAttackInput>(s => { s.combatInput = combat; s.movementInput = move; s.movementAction = movement; });

		GameObject controls = Obj("Controls", null, rig);
		controls.Add<MovementController>(c => c.movementInput = move);
		controls.Add<CombatController>(c => c.input = combat);
		controls.Add<FocusController>(c => { c.input = focus; c.enemyAwareness = awareness; c.combatAction = fight; c.combatEvents = events; });
		controls.Add<SpecialMoveController>(c => c.specialMoveInput = specialInput);
		controls.Add<SprintAttackController>(c => c.sprintAttackInput = sprintInput);

		GameObject body = Obj("Body", null, rig);
		body.Add<AI_Brain>();
		body.Add<AI_BehaviourGroup>();
		body.Add<BM_Death>(b => { b.health = root.GetComponent<HealthStatus>(); b.death = death; });
		body.Add<BM_SpecialMove_Execute>(b => { b.specialMoveManager = specials; b.specialMoveInput = specialInput; b.focusInput = focus; b.focusAction = look; });
		body.Add<BM_SpecialMove_Activate>(b => { b.specialMoveManager = specials; b.specialMoveInput = specialInput; });
		body.Add<BM_TakeHitKnockdown>(b => { b.hitInput = hits; b.knockdownAction = knockdown; });
		body.Add<BM_TakeHitStunned>(b => { b.hitInput = hits; b.stunnedAction = stunned; });
		body.Add<BM_Blasted>(b => { b.hitInput = hits; b.blastedAction = blasted; });
		body.Add<BM_TakeHitBlocked>(b => { b.hitInput = hits; b.combatInput = combat; b.hitAction = blocked; });
		body.Add<BM_TakeHit>(b => { b.hitInput = hits; b.hitAction = getHit; });
		BM_Block guard = body.Add<BM_Block>(b => { b.combatInput = combat; b.blockAction = block; });
		BM_Sidestep step = body.Add<BM_Sidestep>(b => { b.combatInput = combat; b.focusInput = focus; b.enemyAwareness = awareness; b.sidestepAction = sidestep; b.focusAction = look; });
		body.Add<BM_SprintAttack>(b => { b.movementInput = move; b.combatInput = combat; b.focusInput = focus; b.sprintAttackAction = sprintAttack; b.focusAction = look; b.movementAction = movement; b.sprintAttackInput = sprintInput; });
		body.Add<BM_Attack>(b => { b.combatInput = combat; b.focusInput = focus; b.combatAction = fight; b.focusAction = look; });
		body.Add<BM_Sprint>(b => { b.movementInput = move; b.focusInput = focus; b.moveAction = movement; b.focusAction = look; });
		body.Add<BM_MoveCombat>(b => { b.movementInput = move; b.focusInput = focus; b.movementAction = movement; b.focusAction = look; b.enemyAwareness = awareness; b.combatInput = combat; });
		body.Add<BM_Move>(b => { b.movementInput = move; b.focusInput = focus; b.movementAction = movement; b.focusAction = look; });
		NeuropartnerDamageModifier defence = hitbox.Add<NeuropartnerDamageModifier>();
		// With these multipliers a 10-point hit becomes 5 with less damage, 20 in hardcore and 0
		// in god mode.
		CheatDamageModifier cheat = hitbox.Add<CheatDamageModifier>(c => { c.lessDamageMultiplier = 0.5f; c.hardcoreMultiplier = 2f; c.godModeMultiplier = 0f; });
		// The array order is block, sidestep, neuropartner defence, cheat.
		damage.modifiers = new DamageModifier[] { hitbox.Add<BlockModifier>(m => m.blockBiomechanics = new AI_Behaviour[] { guard }), hitbox.Add<SidestepModifier>(m => m.sidestepMechanic = step), defence, cheat };
		// The uber fists are switched off (at the code's 5 every punch would deal five times its damage).
		attack.modifiers = new DamageModifier[] { fist.Add<NeuropartnerAttackModifier>(), fist.Add<TESTUberPowerModifier>(u => { u.multiplier = 1f; u.enabled = false; }) };
		// The cast takes the first attack modifier, which the array above fills with the
		// NeuropartnerAttackModifier.
		root.Add<NeuropartnerStats>(n => { n.attackModifier = (NeuropartnerAttackModifier)attack.modifiers[0]; n.damageModifier = defence; n.specialMoveManager = specials; });
	}

	// A kaiju's sounds for its special attack, on their own object (the attack's messages go to the kaiju's root).
	static KaijuSounds SpecialSounds(GameObject root)
	{
		GameObject go = Obj("Sounds", null, root);
		return go.Add<KaijuSounds>(k =>
		{
			// The player sits on the same Sounds object; each sound array holds one silent clip of
			// the given length.
			k.specialMovePlayer = go.Add<AudioPlayer>();
			k.specialMoveElectricCharge = new[] { Sound("electric_charge", 2f) };
			k.specialMoveElectricDischarge = new[] { Sound("electric_discharge", 1f) };
			k.specialMoveSpitStart = new[] { Sound("spit_start", 1f) };
			k.specialMoveSpitGoo = new[] { Sound("spit_goo", 2f) };
		});
	}

	static GameObject ShockRing()
	{
		GameObject go = Obj("ShockRing");
		Renderer ring = go.Add<MeshRenderer>(r => r.material = new Material(Shader.Find("Particles/Additive")));
		// The one ring renderer serves as both renderers of the effect.
		go.Add<ScaleAndFade>(s => { s.difRender = s.refRender = ring; s.scaleTime = 1f; s.fadeTime = 0.5f; s.minScale = 1f; });
		return go;
	}

	static GameObject GooBall()
	{
		GameObject go = Obj("GooBall");
		go.Add<Rigidbody>();
		// The goo ball has a rigidbody and carries a trail renderer.
		go.Add<PhysicsGooBall>(g => g.tRenderer = go.Add<TrailRenderer>());
		return go;
	}

	static ShakeSettings Shake(float magnitude)
	{
		// The x and y axes share one settings instance, so they shake alike, and the angle
		// settings are left at their defaults.
		ShakeAxisSettings axis = new ShakeAxisSettings { magnitude = magnitude, phaseDuration = 0.1f, phases = 5f, fadeInPhases = 1f, fadeOutPhases = 2f };
		return new ShakeSettings { xAxisSettings = axis, yAxisSettings = axis, angleSettings = new ShakeAngleSettings() };
	}

	// Called by the part bundles' scenes: the special move a weapon part carries, on its piece, named as the weapon
	// manager's options name the moves.
	static GameObject WeaponPart(Set set, GameObject piece)
	{
		// Sets other than these four weapon sets get their piece back unchanged.
		if (set == Set.chestLauncher_game)
		{
			// The missiles fly from the hatch and hit what is on the hitbox layer.
			GameObject hatch = Obj("Hatch", null, piece).Posed(new Vector3(0f, 6f, 1.5f));
			piece.Add<ChestLauncher>(c =>
			{
				c.name = "chestlauncher";
				c.icon = Tex("icon_chestlauncher");
				c.tubes = new[] { hatch.transform };
				c.chestAnimation = hatch.Add<Animation>(a => a.clips = new List<AnimationClip> { Clip("open", 0.3f), Clip("close", 0.3f) });
				// The hatch's renderer starts disabled.
				c.renderers = new Renderer[] { hatch.Add<MeshRenderer>(r => r.enabled = false) };
				c.missile = Host.Asset(() =>
				{
					GameObject go = Obj("Missile");
					// Missiles use the same hitbox layer mask as strobes, 1 << 8.
					go.Add<Missile>(m => { m.targetLayers = 1 << hitboxLayer; m.explosion = Host.Asset(() => Obj("Explosion")); m.explosionSounds = new[] { Sound("explosion", 1f) }; });
					return go;
				});
			});
		}
		else if (set == Set.sword_game)
			piece.Add<Guillotine>(g =>
			{
				g.name = "orbitalguillotine";
				g.icon = Tex("icon_orbitalguillotine");
				g.sword = Obj("Sword", null, piece);
				// The extended sword point is 6 ahead of the piece and stretched eight times along
				// z.
				g.extendedTransform = Obj("SwordExtended", null, piece).Posed(Vector3.forward * 6f).transform;
				g.extendedTransform.localScale = new Vector3(1f, 1f, 8f);
			});
		else if (set == Set.incinerator_game)
			piece.Add<Incinerator>(i =>
			{
				i.name = "incinerator";
				i.icon = Tex("icon_incinerator");
				i.particles = new[] { piece.Add<ParticleSystem>() };
				// The incinerator's light starts off.
				i.lights = new[] { piece.Add<Light>(l => l.enabled = false) };
				i.projectile = Host.Asset(() =>
				{
					GameObject go = Obj("Fire");
					// The fire projectile is a trigger sphere of radius 1 on a kinematic
					// rigidbody, a body that lets its trigger register contacts while it is moved
					// without physics.
					go.Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 1f; });
					go.Add<Rigidbody>(r => r.isKinematic = true);
					go.Add<FireProjectile>();
					return go;
				});
			});
		else if (set == Set.blaster_game)
			// The strobe cannon on the right shoulder: each shot's bolt flies from it and hits what is on the hitbox layer.
			piece.Add<StrobeSalvo>(s =>
			{
				s.name = "strobecannon";
				s.icon = Tex("icon_strobecannon");
				s.muzzleFlash = piece.Add<ParticleSystem>();
				s.strobe = Host.Asset(() =>
				{
					GameObject go = Obj("Strobe");
					go.Add<Strobe>(b => { b.targetLayers = 1 << hitboxLayer; b.explosion = Host.Asset(() => Obj("Explosion")); b.explosionSounds = new[] { Sound("explosion", 1f) }; });
					return go;
				});
			});
		// The piece is returned so that PartBundles can use it as the part's bone in the bundle's
		// lookup.
		return piece;
	}
}
