/*
 * Drives the game's fight behaviour through its real components on the test Host: damage and its
 * modifiers, blocking and sidestepping, special moves, death, AI behaviour choice, camera cuts and
 * kaiju panic. Tests either boot Mission1 through HubTests.Start and feed Script commands, or
 * build a small world with Spawn and Robot and then advance it with Host.Run and Host.Step. Setups
 * reset Host and GameEvents first because both are static and outlive a test. Asserts mostly
 * gather values into a tuple or array so one comparison shows the whole outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FightTests
{
	/// <summary>
	/// A behaviour stub whose validity the test flips by hand, counting how often the brain
	/// activates and deactivates it.
	/// </summary>
	class Choice : AI_Behaviour
	{
		public bool valid = true;
		public int activations, deactivations;

		public override bool IsValid()
		{
			return valid;
		}

		protected override void OnActivate()
		{
			activations++;
		}

		protected override void OnDeactivate()
		{
			deactivations++;
		}
	}

	// A fresh world with the entity manager, and the robot (or kaiju) as its prefab is instantiated.
	static GameObject Spawn(System.Func<GameObject> prefab)
	{
		// Clearing both statics keeps objects and listeners from an earlier test out of this
		// world.
		Host.Reset();
		GameEvents.Reset();
		// Points Application.dataPath at the src folder under Build.root for code that reads it.
		Application.dataPath = System.IO.Path.Combine(Build.root, "src");
		// Tagged EntityManager so components that look it up by tag can find it.
		new GameObject("EntityManager") { tag = "EntityManager" }.AddComponent<EntityManager>();
		return (GameObject)Object.Instantiate(Host.Asset(prefab));
	}

	static GameObject Robot()
	{
		GameObject rig = Spawn(GameScenes.Rig);
		// The rig runs three frames, is then announced as the player entering with a null scene
		// handle, and one more step lets listeners react before the test goes on.
		Host.Run(3);
		GameEvents.OnPlayerEnteredScene(new RobotHandle { gameObject = rig }, null);
		Host.Step();
		return rig;
	}

	/// <summary>
	/// An empty child under parent, used as the holder of one behaviour group in the brain test.
	/// </summary>
	static GameObject Child(GameObject parent)
	{
		GameObject go = new GameObject("Group");
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void APunchWithTheKaijuInReachTakesTheModifiedDamageAndOutOfReachItMisses()
	{
		HubTests.Start("Mission1");
		new Script("frames 100").Run();
		List<DamageInfo> misses = new List<DamageInfo>();
		GameEvents.onMiss.Subscribe(misses.Add);
		HealthStatus kaiju = GameObject.Find("Knifehead(Clone)").GetComponent<HealthStatus>();
		// With the kaiju where the mission placed it, Left Control must miss: one miss recorded
		// and health still 100.
		new Script("key LeftControl", "frames 40").Run();
		Assert.Equal((1, 100f), (misses.Count, kaiju.health));
		Transform robot = Hierarchy.GetComponentWithTag<LivingEntity>("Player").transform;
		// Five units in front of the robot is within reach, so the next punch keeps the miss count
		// at 1 and takes health to 85.
		kaiju.transform.position = robot.position + robot.forward * 5f;
		new Script("key LeftControl", "frames 30").Run();
		Assert.Equal((1, 85f), (misses.Count, kaiju.health));
	}

	[Fact]
	public void HeldForwardTheRobotWalksForTwoSecondsBeforeItSprintsAndWithShiftItSprintsAtOnce()
	{
		HubTests.Start("Mission1");
		new Script("frames 100").Run();
		A_Movement movement = Hierarchy.GetComponentWithTag<LivingEntity>("Player").GetComponentInChildren<A_Movement>();
		List<bool> sprints = new List<bool>();
		Host.Press(KeyCode.W);
		// Sprinting is sampled after 90 frames of held W and again 20 frames later, expecting
		// false then true.
		foreach (int frames in new[] { 90, 20 })
		{
			Host.Run(frames);
			sprints.Add(movement.sprinting);
		}
		Host.Release(KeyCode.W);
		Host.Run(5);
		// After W is released for five frames, Shift plus W must give sprinting within two frames.
		Host.Press(KeyCode.LeftShift);
		Host.Press(KeyCode.W);
		Host.Run(2);
		sprints.Add(movement.sprinting);
		Assert.Equal(new[] { false, true, true }, sprints);
	}

	[Fact]
	public void FromTheMissionsStartTheRobotTakesItsCombatStanceWhileAKaijuIsNearAndInFront()
	{
		HubTests.Start("Mission1");
		new Script("frames 20").Run();
		Transform robot = Hierarchy.GetComponentWithTag<LivingEntity>("Player").transform, kaiju = GameObject.Find("Knifehead(Clone)").transform;
		CharacterMecanimParameterManager stance = robot.GetComponentInChildren<CharacterMecanimParameterManager>();
		List<bool> modes = new List<bool>();
		// The kaiju sits 50 ahead, 10 ahead and 10 behind; only the middle case, near and in
		// front, expects combat mode.
		foreach (float ahead in new[] { 50f, 10f, -10f })
		{
			kaiju.position = robot.position + robot.forward * ahead;
			// One step lets the stance update before it is read.
			Host.Step();
			modes.Add(stance.IsCombatMode());
		}
		Assert.Equal(new[] { false, true, false }, modes);
	}

	[Fact]
	public void TheBrainRunsTheFirstValidBehaviourOfTheFirstValidGroup()
	{
		Host.Reset();
		GameObject brain = new GameObject("Brain");
		brain.AddComponent<AI_Brain>();
		GameObject off = Child(brain), on = Child(brain);
		// This group is disabled, so its Choice is passed over even though it is valid.
		off.AddComponent<AI_BehaviourGroup>().enabled = false;
		Choice skipped = off.AddComponent<Choice>();
		on.AddComponent<AI_BehaviourGroup>();
		Choice invalid = on.AddComponent<Choice>();
		invalid.valid = false;
		// With invalid skipped, first is the first valid behaviour of the enabled group and second
		// waits behind it.
		Choice first = on.AddComponent<Choice>(), second = on.AddComponent<Choice>();
		Host.Run(2);
		Assert.True(first.isActive);
		Assert.False(skipped.isActive || invalid.isActive || second.isActive);
		// Invalidating first makes the brain switch on the next step: first deactivated once,
		// second activated once and not deactivated.
		first.valid = false;
		Host.Step();
		Assert.True(second.isActive);
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { first.activations, first.deactivations, second.activations, second.deactivations });
	}

	[Fact]
	public void ABlockStopsEveryHitAndASidestepOnlyBlockableOnes()
	{
		GameObject robot = Robot(), kaiju = (GameObject)Object.Instantiate(Host.Asset(GameScenes.Kaiju));
		(HitResult, float) Hit(bool unblockable)
		{
			// Sends a 10-point melee hit from the kaiju to the robot's DamageCollider and returns
			// its result and amount; the flag marks it unblockable.
			DamageInfo info = robot.GetComponentInChildren<DamageCollider>().TakeDamage(new DamageInfo(kaiju, DamageType.MELEE, 10f, isUnblockable: unblockable));
			return (info.result, info.amount);
		}
		robot.GetComponentInChildren<CombatInput>().SetBlock(true);
		GameEvents.DispatchCombatEventStart(new CombatEvent(kaiju.GetComponent<LivingEntity>(), robot.GetComponentInChildren<LivingEntity>()));
		Host.Step();
		// Blocking stops even an unblockable hit, for 0 damage.
		Assert.Equal((HitResult.BLOCKED, 0f), Hit(true));
		robot.GetComponentInChildren<CombatInput>().SetBlock(false);
		// With block off, a sidestep makes a blockable hit miss but lets an unblockable one
		// through for the full 10.
		robot.GetComponentInChildren<A_Sidestep>().Sidestep(1);
		Host.Step();
		Assert.Equal((HitResult.MISS, 0f), Hit(false));
		Assert.Equal((HitResult.SUCCESS, 10f), Hit(true));
	}

	[Fact]
	public void ModifiersScaleAndCancelDamageAndCriticalHitsStunOrKnockDown()
	{
		GameObject robot = Robot(), kaiju = (GameObject)Object.Instantiate(Host.Asset(GameScenes.Kaiju));
		DamageCollider hitbox = kaiju.GetComponentInChildren<DamageCollider>();
		GetHitInput hits = kaiju.GetComponent<GetHitInput>();
		DamageInfo hit = hitbox.TakeDamage(new DamageInfo(robot.GetComponentInChildren<LivingEntity>().gameObject, DamageType.MELEE, 10f, isCritical: true));
		// A critical 10-point hit comes out as 15, and exactly one of stun or knockdown follows,
		// which the inequality checks.
		Assert.Equal((HitResult.SUCCESS, 15f), (hit.result, hit.amount));
		Assert.True(hits.wasStunned != hits.wasKnockedDown);
		// Once the Knifehead dive is started on the robot, the next hit, built with a positional
		// true flag, misses for 0 yet reports isKnockdown.
		kaiju.GetComponent<KaijuKnifeheadDive>().Activate(new List<Entity> { robot.GetComponentInChildren<LivingEntity>() });
		hit = hitbox.TakeDamage(new DamageInfo(robot, DamageType.MELEE, 10f, true));
		Assert.Equal((HitResult.MISS, 0f, true), (hit.result, hit.amount, hit.isKnockdown));
	}

	[Fact]
	public void ASpecialMoveIsRejectedUntilCharged()
	{
		GameObject robot = Robot();
		List<string> events = new List<string>();
		GameEvents.onPlayerSpecialMoveRejected.Subscribe(m => events.Add("rejected " + m.name));
		GameEvents.onPlayerSpecialMoveStarted.Subscribe(m => events.Add("started " + m.name));
		SpecialMoveManager specials = robot.GetComponentInChildren<SpecialMoveManager>();
		// Slot 0 is tried uncharged and then after the recharge: headwrecker is rejected, then
		// started, and left active.
		specials.ActivateMove(0);
		specials.InstantRechargeAll();
		specials.ActivateMove(0);
		Assert.Equal(new[] { "rejected headwrecker", "started headwrecker" }, events);
		Assert.True(specials.moveActive);
	}

	[Fact]
	public void DeathIsRaisedOnceAndHealthStopsAtZero()
	{
		HealthStatus health = Spawn(GameScenes.Kaiju).GetComponent<HealthStatus>();
		int deaths = 0;
		GameEvents.onDeath.Subscribe(info => deaths++);
		// Three 60-point hits total 180; onDeath must fire once and health must stop at 0.
		foreach (float amount in new[] { 60f, 60f, 60f })
			health.TakeDamage(new DamageInfo(health.gameObject, DamageType.MELEE, amount));
		Assert.Equal((1, 0f, true), (deaths, health.health, health.dead));
	}

	[Fact]
	public void AWeaponChosenForASlotIsCarriedAndItsSpecialMoveHits()
	{
		Application.dataPath = System.IO.Path.Combine(Build.root, "src");
		GameEvents.Reset();
		// Cleanup on a throwaway BundleLoader drops bundle handles left from earlier tests, as
		// HubTests.Fresh does.
		new GameObject("Reset").AddComponent<BundleLoader>().Cleanup();
		Program.Start(false, line => { }, false, "Mission1");
		new Script("frames 5", "send Parameters ReceiveParameters language=en", "frames 100").Run();
		WeaponManager weapons = Hierarchy.GetComponentWithTag<WeaponManager>("BundleLoader");
		// OrbitalGuillotine is chosen for slot1 before the robot's moves are read, and must come
		// first in the special move names.
		weapons.SetWeapon(WeaponManager.WeaponSlot.slot1, weapons.options.Find(o => o.type == Missions.WeaponType.OrbitalGuillotine));
		new Script("frames 20").Run();
		Transform robot = Hierarchy.GetComponentWithTag<LivingEntity>("Player").transform;
		SpecialMoveManager specials = robot.GetComponentInChildren<SpecialMoveManager>();
		Assert.Equal(new[] { "orbitalguillotine", "chestlauncher", "pulsegauntlet" }, System.Linq.Enumerable.Select(specials.specialMoves, m => m.name));
		// The kaiju is placed six units in front of the robot, facing the robot's way, so the slot
		// 0 move can reach it.
		HealthStatus kaiju = ((GameObject)Object.Instantiate(Host.Asset(GameScenes.Kaiju), robot.position + robot.forward * 6f, robot.rotation)).GetComponent<HealthStatus>();
		specials.InstantRechargeAll();
		specials.ActivateMove(0);
		new Script("frames 60").Run();
		// Expected health is 100 less 25 scaled by 1.5, computed in the assert itself.
		Assert.Equal(100f - 25f * 1.5f, kaiju.health);
	}

	[Fact]
	public void APowerMoveCutsToTheRobotsMoveCameraBesideItAndNotToTheDeathPan()
	{
		HubTests.Start("Mission1");
		new Script("frames 100").Run();
		SpecialMoveManager specials = Hierarchy.GetComponentWithTag<LivingEntity>("Player").GetComponentInChildren<SpecialMoveManager>();
		specials.InstantRechargeAll();
		// After an instant recharge Alpha2 starts a special move; 100 frames later the camera must
		// be more than 3 units to the robot's right and under 15 from it.
		new Script("key Alpha2", "frames 100").Run();
		Vector3 offset = Camera.main.transform.position - specials.transform.position;
		Assert.True(Vector3.Dot(specials.transform.right, offset) > 3f && offset.magnitude < 15f);
	}

	[Fact]
	public void TheLeatherbacksPulseHitsThePlayerOnlyWithinItsRange()
	{
		GameObject robot = Robot();
		// The Leatherback is turned 180 degrees about Y, and its brain is disabled next so only
		// the explicit Slot_0 activations attack.
		Transform kaiju = ((GameObject)Object.Instantiate(Host.Asset(() => GameScenes.Kaiju(Missions.Kaiju.Leatherback)), Vector3.zero, Quaternion.Euler(0f, 180f, 0f))).transform;
		kaiju.GetComponent<BrainLocation>().brain.enabled = false;
		HealthStatus health = robot.GetComponentInChildren<HealthStatus>();
		// The pulse fires at 10 and then 20 units from the player, 200 frames each; per the test's
		// name only the pulse in range may hit, leaving the asserted 80.
		foreach (float distance in new[] { 10f, 20f })
		{
			kaiju.position = health.transform.position + Vector3.forward * distance;
			kaiju.GetComponent<EnemySpecialMoveManager>().Activate(A_EnemySpecialAttack.AttackType.Slot_0);
			Host.Run(200);
		}
		Assert.Equal(80f, health.health);
	}

	[Fact]
	public void ACriticalHitCanPanicTheKaijuIntoFleeingToARefugeBehindIt()
	{
		GameObject robot = Robot(), mesh = new GameObject("Mesh");
		mesh.AddComponent<NavigationMesh>();
		// A navigation polygon scaled 200 gives the kaiju ground to flee over, and the refuge
		// point sits 50 units down -Z.
		mesh.AddComponent<NavigationPolygon>().transform.localScale = Vector3.one * 200f;
		new GameObject("Refuge") { tag = "Refuge" }.AddComponent<NavigationPoint>().transform.position = Vector3.forward * -50f;
		GameObject kaiju = (GameObject)Object.Instantiate(Host.Asset(GameScenes.Kaiju));
		// A panicChance of 1 makes the critical hit certain to cause panic.
		kaiju.GetComponent<PanicInput>().panicChance = 1f;
		Host.Step();
		kaiju.GetComponentInChildren<DamageCollider>().TakeDamage(new DamageInfo(robot.GetComponentInChildren<LivingEntity>().gameObject, DamageType.MELEE, 10f, isCritical: true));
		Host.Run(250);
		Assert.True(kaiju.GetComponentInChildren<AI_B_Flee>().isActive);
		// After 250 frames the flee behaviour must be active and the kaiju past z -5, toward the
		// refuge.
		Assert.True(kaiju.transform.position.z < -5f);
	}
}
