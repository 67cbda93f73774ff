/*
 * Failure phase that, on activation, fades the game out, loads the end-game room and moves the
 * first-person end-game character into it. The camera controller arrives through the camera-loaded
 * event and must be set before activation. Both HUD managers are looked up by tag when the
 * component is enabled.
 */
using System.Collections;

using UnityEngine;

public class PlayerDeadVictoryPhase : MissionFailedPhase
{
    CameraControl ctrl;
    GameHUDAlphaManager gameAlphaManager;
    SimulatorHUDAlphaManager simAlphaManager;

    void OnEnable()
    {
        GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
        gameAlphaManager = Hierarchy.GetComponentWithTag<GameHUDAlphaManager>("HUD");
        simAlphaManager = Hierarchy.GetComponentWithTag<SimulatorHUDAlphaManager>("SimulatorHUD");
    }

    void OnDisable()
    {
        GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
    }

    public override void OnActivate()
    {
        StartCoroutine("FadeOutAndLoadEndRoom");
    }

    IEnumerator FadeOutAndLoadEndRoom()
    {
        var loader = Hierarchy.GetComponentWithTag<BundleLoader>("BundleLoader");
        BundleLoader.BundleHandle handle;

        gameAlphaManager.RequestMode(this, HudAlphaManager.Mode.Off);

        yield return FaderOnGUI.FadeOut(2f);

        yield return loader.LoadBundle("scene_EndGameRoom", out handle, false);

        GameEvents.OnEndMission();

        var c1st = ctrl.GetComponentInChildren<FirstPersonCameraControl>();
        var spawn = handle.sceneContent.GetComponentInChildren<SpawnPosition>();
        var controller = Hierarchy.GetComponentWithTag<CharacterController>("EndGameController");
        // Lifts the controller to just over half its height above the spawn, so a height of 2
        // gives 1.02 units. It then faces opposite to the spawn's forward.
        controller.transform.position = spawn.transform.position + Vector3.up * controller.height * 0.51f;
        controller.transform.forward = -spawn.transform.forward;
        c1st.target = Hierarchy.FindTagged(controller.transform, "FirstPersonTarget");

        ctrl.HardCut(c1st, 25);

        if (simAlphaManager == null)
        {
            Application.LoadLevelAdditive("_AdditiveSimulatorHUD");
            // An additively loaded scene is only ready in the next frame, so the lookup waits one
            // frame.
            yield return null;
            simAlphaManager = Hierarchy.GetComponentWithTag<SimulatorHUDAlphaManager>("SimulatorHUD");
        }
        // Disabling the component unsubscribes from camera events through OnDisable. It does not
        // stop running coroutines, so the fade-in below still runs.
        this.enabled = false;

        yield return FaderOnGUI.FadeIn(.5f);
    }

    void OnCameraLoaded(CameraControl camctrl)
    {
        ctrl = camctrl;
    }
}
