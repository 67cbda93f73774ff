/*
 * Runs the poster-sharing screen. Activation prepares the poster renderer, starts tips, fires
 * onActivated and blocks camera zoom; deactivation undoes those steps and restores zoom. OnGUI
 * draws either the flag screen or the poster controls. A toggle event from CustomizerEvents fades
 * every control out and hides the frame, or shows it and fades back in; while hidden, only the
 * poster preview button is drawn.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShareDesignScreen : InterfaceScreen {
	public FlagScreen flagScreen;
	public ToolsFrame toolFrameBack;
	public OnGUILabel titleLabel;
	public OnGUILabel selectPosterLabel;
	public PosterRenderer posterRenderer;
	public OnGUILabel sharingLabel;
	public DownloadPosterBtn downloadBtn;
	public ShareBtn facebookBtn;
	public ShareBtn twitterBtn;
	public ShareBtn tumblrBtn;
	public PoseOptions poseOptions;
	public JaegerName jaegerName;
	public Tagline tagline;
	public FlagSelector flagSelector;
	public PreviewButton previewBtn;
	public PreviewButton previewBtnPoster;
	
	public OnGUITips tutorialTips;

	public CameraZoom cameraZoom;

	public Action onActivated = delegate {};
	public Action onDeactivated = delegate {};
	public float fadeDuration = 0.25f;

	bool frameHidden;
	public bool active {get; private set;}

	private CustomizerEvents appEvents;

	protected override void Activate() {
		posterRenderer.Init();
		tutorialTips.ShowTips();
		// onActivated is fired before active is set, so its handlers run while active still reads
		// false.
		onActivated();
		active = true;
		cameraZoom.DisallowZoom();
		GA.Settings.SetCustomArea("CreateAPosterTab");
	}
	
	protected override void Deactivate() {
		posterRenderer.DisableRenderer();
		tutorialTips.StopTips();
		onDeactivated();
		active = false;
		cameraZoom.RestoreZoom();
		cameraZoom.AllowZoom();
	}
	
	void OnGUI() {
		// Subscribes on the first OnGUI call and keeps the reference, so the subscription happens
		// once.
		if (appEvents == null) {
			appEvents = Hierarchy.GetComponentWithTag<CustomizerEvents>();
			appEvents.toggleGUI.Subscribe(ToggleGUI);
		}

		if (!frameHidden) {
			toolFrameBack.Draw();
			titleLabel.Draw();

			if (flagScreen.active) {
				flagScreen.Draw();
			} else {
				selectPosterLabel.Draw();
				posterRenderer.Draw();
				poseOptions.Draw();
				jaegerName.Draw();
				flagSelector.Draw();
				tagline.Draw();
				previewBtn.Draw();
				sharingLabel.Draw();
				
				// Social share buttons are drawn only outside the Windows and macOS players, where
				// the download button saves to disk instead.
				if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.OSXPlayer) {
					facebookBtn.Draw();
					twitterBtn.Draw();
					tumblrBtn.Draw();
				}
				downloadBtn.Draw();
			}
		} else {
			previewBtnPoster.Draw();
		}
	}

	private bool toggleGUI;

	void ToggleGUI() {
		StopCoroutine("FadeAll");
		StopCoroutine("DoToggleGUI");
		// Started by name so that the matching StopCoroutine call can cancel a toggle still
		// running when another toggle arrives.
		StartCoroutine("DoToggleGUI");
	}

	IEnumerator DoToggleGUI() {
		if (toggleGUI) {
			toggleGUI = false;
			// When showing, the frame is unhidden before the fade so controls draw while alpha
			// rises; when hiding, it is hidden only after the fade to 0 ends.
			frameHidden = false;
			yield return FadeAll(1f);
		} else {
			toggleGUI = true;
			yield return FadeAll(0f);
			frameHidden = true;
		}
	}
	
	public Coroutine FadeAll(float alpha) {
		StopCoroutine("DoFadeAll");
		return StartCoroutine("DoFadeAll", alpha);
	}

	IEnumerator DoFadeAll(float alpha) {
		// Fading out eases out and fading in eases in. All fades start together with one duration,
		// and only the tool frame's fade is awaited, so its end marks the end of the whole fade.
		var easeType = alpha < 1f ? EasingType.easeOut : EasingType.easeIn;
		downloadBtn.FadeAlpha(alpha, fadeDuration, easeType);
		facebookBtn.FadeAlpha(alpha, fadeDuration, easeType);
		twitterBtn.FadeAlpha(alpha, fadeDuration, easeType);
		tumblrBtn.FadeAlpha(alpha, fadeDuration, easeType);
		sharingLabel.FadeAlpha(alpha, fadeDuration, easeType);
		previewBtn.FadeAlpha(alpha, fadeDuration, easeType);
		posterRenderer.postersGrid.FadeAlpha(alpha, fadeDuration, easeType);
		selectPosterLabel.FadeAlpha(alpha, fadeDuration, easeType);
		poseOptions.FadeAlpha(alpha, fadeDuration, easeType);
		jaegerName.FadeAlpha(alpha, fadeDuration, easeType);
		flagSelector.FadeAlpha(alpha, fadeDuration, easeType);
		tagline.FadeAlpha(alpha, fadeDuration, easeType);
		tutorialTips.FadeAlpha(alpha, fadeDuration, easeType);
		titleLabel.FadeAlpha(alpha, fadeDuration, easeType);
		yield return toolFrameBack.FadeAlpha(alpha, fadeDuration, easeType);
	}
}
