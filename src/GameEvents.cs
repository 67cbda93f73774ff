/*
 * Central registry of game-wide events held in static readonly fields, so any script can subscribe
 * without a reference to a scene object. Each field is an EventInfo or a PersistentEventInfo with
 * zero, one or two payload types. Most fields have a static wrapper method that forwards its
 * arguments unchanged to Invoke, so senders call GameEvents.OnX and listeners subscribe to
 * GameEvents.onX. Because the fields live as long as the program, the scripts shown unsubscribe in
 * OnDisable, and Reset calls Clear on every event declared here.
 */
using UnityEngine;
using static Missions;

/// <summary>
/// Derives from MonoBehaviour although every event member is static. The instance OnDestroy hook is
/// empty, so destroying an instance leaves the static events untouched.
/// </summary>
public class GameEvents : MonoBehaviour {
	/// <summary>
	/// No wrapper method below raises this event; raising it goes through the field itself.
	/// </summary>
	public static readonly EventInfo<RobotHandle> onWeaponSetupChanged = new EventInfo<RobotHandle>();
	/// <summary>
	/// This first run of fields mixes persistent and plain events about menus, the simulator room,
	/// camera and robot loading, doors, mission setup, entering and leaving scenes, and camera
	/// positioning.
	/// </summary>
	public static readonly PersistentEventInfo onMainMenu = new PersistentEventInfo();
	public static readonly PersistentEventInfo onEnteredSimulatorRoom = new PersistentEventInfo();
	/// <summary>
	/// onCameraLoaded and onCameraReady both carry the CameraControl. FadeField starts updating on
	/// the first, and ExitController starts on the second.
	/// </summary>
	public static readonly PersistentEventInfo<CameraControl> onCameraLoaded = new PersistentEventInfo<CameraControl>();
	public static readonly PersistentEventInfo<CameraControl> onCameraReady = new PersistentEventInfo<CameraControl>();
	public static readonly PersistentEventInfo<RobotHandle> onRobotLoaded = new PersistentEventInfo<RobotHandle>();
	public static readonly EventInfo onPlayerEnteredDoor = new EventInfo();
	/// <summary>
	/// MissionType resolves through the static import of Missions, the same type that
	/// OnBeginMission names in full.
	/// </summary>
	public static readonly EventInfo<MissionType> onInitializeMission = new EventInfo<MissionType>();
	public static readonly EventInfo<BundleLoader.BundleHandle> onLoadedMission = new EventInfo<BundleLoader.BundleHandle>();
	/// <summary>
	/// Carries the entering RobotHandle and the bundle handle for the scene;
	/// RemoveReverbOnPlayerEnteredScene uses only the robot.
	/// </summary>
	public static readonly PersistentEventInfo<RobotHandle, BundleLoader.BundleHandle> onPlayerEnteredScene = new PersistentEventInfo<RobotHandle, BundleLoader.BundleHandle>();
	public static readonly PersistentEventInfo<CameraControl> onCameraPositioned = new PersistentEventInfo<CameraControl>();
	public static readonly EventInfo<CameraControl> onCameraReleased = new EventInfo<CameraControl>();
	public static readonly EventInfo<GameObject> onPlayerPositioned = new EventInfo<GameObject>();
	public static readonly PersistentEventInfo<MissionType> onBeginMission = new PersistentEventInfo<MissionType>();
	public static readonly EventInfo onOpenExitPortal = new EventInfo();
	public static readonly PersistentEventInfo onEndMission = new PersistentEventInfo();
	/// <summary>
	/// Has the same payload shape as onPlayerEnteredScene; FadeParticlesOnExit subscribes a
	/// parameterless handler to it.
	/// </summary>
	public static readonly PersistentEventInfo<RobotHandle, BundleLoader.BundleHandle> onPlayerExitScene = new PersistentEventInfo<RobotHandle, BundleLoader.BundleHandle>();
	public static readonly PersistentEventInfo<CameraControl> onCameraPositionedAfterExit = new PersistentEventInfo<CameraControl>();

	/// <summary>
	/// Left out of ClearEvents; Reset clears it on its own, after all the others.
	/// </summary>
	public static readonly PersistentEventInfo onEventsCleared = new PersistentEventInfo();
	/// <summary>
	/// Combat, mission-state and spawn events follow, with payloads of Entity, DamageInfo, the
	/// combat and dodge event types, or none.
	/// </summary>
	public static readonly PersistentEventInfo<Entity> onPlayerDied = new PersistentEventInfo<Entity>();
	public static readonly EventInfo<Entity> onKaijuSwitchedTarget = new EventInfo<Entity>();
	public static readonly EventInfo<Entity> onMissionBuildingAttacked = new EventInfo<Entity>();
	public static readonly PersistentEventInfo<Entity> onMissionBuildingDestroyed = new PersistentEventInfo<Entity>();
	public static readonly EventInfo onMissionFailed = new EventInfo();
	public static readonly EventInfo<CombatEvent> onCombatEventStart = new EventInfo<CombatEvent>();
	public static readonly EventInfo<CombatEvent> onCombatEventStop = new EventInfo<CombatEvent>();
	public static readonly EventInfo<DodgeSceneEvent> onDodgeSceneStart = new EventInfo<DodgeSceneEvent>();
	public static readonly EventInfo<DodgeSceneEvent> onDodgeSceneStop = new EventInfo<DodgeSceneEvent>();
	/// <summary>
	/// onHit, onMiss and onDeath share DamageInfo, so one handler signature can serve all three.
	/// </summary>
	public static readonly EventInfo<DamageInfo> onHit = new EventInfo<DamageInfo>();
	public static readonly EventInfo<DamageInfo> onMiss = new EventInfo<DamageInfo>();
	public static readonly EventInfo<DamageInfo> onDeath = new EventInfo<DamageInfo>();
	/// <summary>
	/// Two-entity events take the combatant first and its target second, the order the wrappers
	/// below pass them in.
	/// </summary>
	public static readonly EventInfo<Entity, Entity> onTargetAcquired = new EventInfo<Entity, Entity>();
	public static readonly EventInfo<Entity, Entity> onTargetLost = new EventInfo<Entity, Entity>();
	public static readonly EventInfo<MonoBehaviour> onCutsceneStarted = new EventInfo<MonoBehaviour>();
	public static readonly EventInfo<MonoBehaviour> onCutsceneEnded = new EventInfo<MonoBehaviour>();
	public static readonly EventInfo<SpecialMove> onPlayerSpecialMoveStarted = new EventInfo<SpecialMove>();
	public static readonly EventInfo<SpecialMove> onPlayerSpecialMoveRejected = new EventInfo<SpecialMove>();
	/// <summary>
	/// Like onWeaponSetupChanged, this event has no wrapper in this class.
	/// </summary>
	public static readonly EventInfo<DamageInfo> onDamageDealt = new EventInfo<DamageInfo>();
	public static readonly EventInfo<Entity> onHelicopterSpawned = new EventInfo<Entity>();
	public static readonly EventInfo onSingleHelicopterDestroyed = new EventInfo();
	public static readonly EventInfo onAllHelicoptersDestroyed = new EventInfo();
	public static readonly EventInfo<Entity> onHelicopterUnderAttack = new EventInfo<Entity>();
	public static readonly EventInfo<Entity> onHelicopterFinishedPath = new EventInfo<Entity>();
	public static readonly EventInfo<Entity> onKaijuSpawned = new EventInfo<Entity>();
	public static readonly EventInfo<GameObject> onRagdollSpawned = new EventInfo<GameObject>();
	public static readonly EventInfo onSurvivalWaveCompleted = new EventInfo();
    public static readonly EventInfo onSurvivalWaveStarted = new EventInfo();

	/// <summary>
	/// Carry a ScreenEvent holding the width, height and fullscreen flag of the change.
	/// </summary>
	public static readonly EventInfo<ScreenEvent> onFullscreenChangeStart = new EventInfo<ScreenEvent>();
	public static readonly EventInfo<ScreenEvent> onFullscreenChangeStop = new EventInfo<ScreenEvent>();
	
	/// <summary>
	/// Each wrapper below is a one-line forward to its field's Invoke with the same arguments and
	/// adds no checks. What happens with no subscribers or a null argument therefore rests on
	/// EventInfo itself.
	/// </summary>
	public static void OnMainMenu() {
		onMainMenu.Invoke();
	}

	public static void OnPlayerDied(Entity deceased) {
		onPlayerDied.Invoke(deceased);
	}

	public static void OnKaijuSwitchedTarget(Entity target) {
		onKaijuSwitchedTarget.Invoke(target);
	}

	public static void OnMissionBuildingAttacked(Entity building) {
		onMissionBuildingAttacked.Invoke(building);
	}

	public static void OnMissionBuildingDestroyed(Entity building) {
		onMissionBuildingDestroyed.Invoke(building);
	}

	public static void OnMissionFailed() {
		onMissionFailed.Invoke();
	}

	public static void OnHit(DamageInfo info) {
		onHit.Invoke(info);
	}

	public static void OnMiss(DamageInfo info) {
		onMiss.Invoke(info);
	}

	public static void OnDeath(DamageInfo info) {
		onDeath.Invoke(info);
	}

	public static void OnEnteredSimulatorRoom() {
		onEnteredSimulatorRoom.Invoke();
	}

	/// <summary>
	/// Firing this is what lets FadeField begin its per-frame fading.
	/// </summary>
	public static void OnCameraLoaded(CameraControl handle) {
		onCameraLoaded.Invoke(handle);
	}

	/// <summary>
	/// ExitController's handler builds its door plane and starts its crossing checks when this
	/// fires.
	/// </summary>
	public static void OnCameraReady(CameraControl handle) {
		onCameraReady.Invoke(handle);	
	}

	public static void OnPlayerEnteredDoor() {
		onPlayerEnteredDoor.Invoke();
	}

	public static void OnCameraPositioned(CameraControl handle) {
		onCameraPositioned.Invoke(handle);
	}

	public static void OnCameraReleased(CameraControl handle) {
		onCameraReleased.Invoke(handle);
	}

	public static void OnPlayerPositioned(GameObject gameObject) {
		onPlayerPositioned.Invoke(gameObject);
	}

	public static void OnRobotLoaded(RobotHandle handle) {
		onRobotLoaded.Invoke(handle);
	}

	/// <summary>
	/// Arguments go robot first, then scene, matching the field's type parameters.
	/// </summary>
	public static void OnPlayerEnteredScene(RobotHandle handle, BundleLoader.BundleHandle scene){
		onPlayerEnteredScene.Invoke(handle, scene);
	}

	/// <summary>
	/// These Dispatch-prefixed wrappers raise start and stop as separate events for combat, dodge
	/// scenes and fullscreen changes. A listener that needs both ends must subscribe to each.
	/// </summary>
	public static void DispatchCombatEventStart(CombatEvent combatEvent) {
		onCombatEventStart.Invoke(combatEvent);
	}

	public static void DispatchCombatEventStop(CombatEvent combatEvent) {
		onCombatEventStop.Invoke(combatEvent);
	}

	public static void DispatchDodgeSceneStart(DodgeSceneEvent dodgeSceneEvent) {
		onDodgeSceneStart.Invoke(dodgeSceneEvent);
	}

	public static void DispatchDodgeSceneStop(DodgeSceneEvent dodgeSceneEvent) {
		onDodgeSceneStop.Invoke(dodgeSceneEvent);
	}

	public static void DispatchFullScreenEventStart(ScreenEvent screenEvent) {
		onFullscreenChangeStart.Invoke(screenEvent);
	}

	public static void DispatchFullScreenEventStop(ScreenEvent screenEvent) {
		onFullscreenChangeStop.Invoke(screenEvent);
	}

	/// <summary>
	/// The caller passed here reaches cutscene listeners as the event's MonoBehaviour payload.
	/// </summary>
	public static void OnCutsceneStarted(MonoBehaviour caller) {
		onCutsceneStarted.Invoke(caller);
	}

	public static void OnCutsceneEnded(MonoBehaviour caller) {
		onCutsceneEnded.Invoke(caller);
	}

	public static void OnPlayerSpecialMoveStarted(SpecialMove specialMove) {
		onPlayerSpecialMoveStarted.Invoke(specialMove);
	}

	public static void OnPlayerSpecialMoveRejected(SpecialMove specialMove) {
		onPlayerSpecialMoveRejected.Invoke(specialMove);
	}

	public static void OnHelicopterSpawned(Entity helicopter) {
		onHelicopterSpawned.Invoke(helicopter);
	}

	public static void OnSingleHelicopterDestroyed() {
		onSingleHelicopterDestroyed.Invoke();
	}

	public static void OnAllHelicoptersDestroyed() {
		onAllHelicoptersDestroyed.Invoke();
	}

	public static void OnHelicopterUnderAttack(Entity helicopter) {
		onHelicopterUnderAttack.Invoke(helicopter);
	}

	public static void OnHelicopterFinishedPath(Entity helicopter) {
		onHelicopterFinishedPath.Invoke(helicopter);
	}

	public static void OnTargetAcquired(Entity combatant, Entity target) {
		onTargetAcquired.Invoke(combatant, target);
	}

	public static void OnTargetLost(Entity combatant, Entity target) {
		onTargetLost.Invoke(combatant, target);
	}

	/// <summary>
	/// onInitializeMission and onBeginMission carry the same MissionType but are separate events:
	/// the first is a plain EventInfo and the second a PersistentEventInfo.
	/// </summary>
	public static void OnInitializeMission(MissionType type) {
		onInitializeMission.Invoke(type);
	}

	public static void OnBeginMission(Missions.MissionType type) {
		onBeginMission.Invoke(type);
	}

	public static void OnEndMission() {
		onEndMission.Invoke();
	}

	public static void OnOpenExitPortal() {
		onOpenExitPortal.Invoke();		
	}

	/// <summary>
	/// FadeParticlesOnExit reacts to this by stopping and hiding its child particle systems.
	/// </summary>
	public static void OnPlayerExitScene(RobotHandle robot, BundleLoader.BundleHandle scene) {
		onPlayerExitScene.Invoke(robot, scene);
	}

	public static void OnCameraPositionedAfterExit(CameraControl ctrl) {
		onCameraPositionedAfterExit.Invoke(ctrl);
	}

	/// <summary>
	/// Calls Clear on every event in this class: first all of them through ClearEvents, then
	/// onEventsCleared, which that list leaves out.
	/// </summary>
	public static void Reset() {
		ClearEvents();
		onEventsCleared.Clear();
	}

	public static void OnKaijuSpawned(Entity entity) {
		onKaijuSpawned.Invoke(entity);
	}

	public static void OnRagdollSpawned(GameObject gameObject) {
		onRagdollSpawned.Invoke(gameObject);
	}

	public static void OnSurvivalWaveCompleted() {
		onSurvivalWaveCompleted.Invoke();
	}

	public static void OnSurvivalWaveStarted() {
        onSurvivalWaveStarted.Invoke();
    }

	public static void OnLoadedMission(BundleLoader.BundleHandle handle) {
		onLoadedMission.Invoke(handle);
	}

	protected void OnDestroy(){
	}

	/// <summary>
	/// Names each event field except onEventsCleared. A new event field needs a line here, or Reset
	/// will not clear it.
	/// </summary>
	private static void ClearEvents() {
		onCameraLoaded.Clear();
		onPlayerEnteredScene.Clear();
		onCameraReady.Clear();
		onMissionBuildingDestroyed.Clear();
		onPlayerDied.Clear();
		onMissionFailed.Clear();
		onCombatEventStart.Clear();
		onCameraReleased.Clear();
		onCombatEventStop.Clear();
		onPlayerPositioned.Clear();
		onRobotLoaded.Clear();
		onFullscreenChangeStart.Clear();
		onFullscreenChangeStop.Clear();
		onDodgeSceneStart.Clear();
		onDodgeSceneStop.Clear();
		onHit.Clear();
		onMiss.Clear();
		onDeath.Clear();
		onWeaponSetupChanged.Clear();
		onCutsceneStarted.Clear();
		onCutsceneEnded.Clear();
		onTargetAcquired.Clear();
		onTargetLost.Clear();
		onBeginMission.Clear();
		onInitializeMission.Clear();
		onCameraPositioned.Clear();
		onPlayerExitScene.Clear();
		onEndMission.Clear();
		onCameraPositionedAfterExit.Clear();
		onKaijuSpawned.Clear();
		onRagdollSpawned.Clear();
		onMainMenu.Clear();
		onEnteredSimulatorRoom.Clear();
		onPlayerEnteredDoor.Clear();
		onOpenExitPortal.Clear();
		onKaijuSwitchedTarget.Clear();
		onMissionBuildingAttacked.Clear();
		onSurvivalWaveCompleted.Clear();
		onSurvivalWaveStarted.Clear();
		onLoadedMission.Clear();
		onHelicopterSpawned.Clear();
		onSingleHelicopterDestroyed.Clear();
		onAllHelicoptersDestroyed.Clear();
		onHelicopterUnderAttack.Clear();
		onHelicopterFinishedPath.Clear();
		onPlayerSpecialMoveStarted.Clear();
		onPlayerSpecialMoveRejected.Clear();
		onDamageDealt.Clear();
	}
}
