/*
 * Lets the player step through the robot's pose animations on the share screen and keeps the pose
 * in step with the selected poster. Once the robot exists, Start hooks the share screen's activate
 * and deactivate actions and the renderer's poster-changed event. Every path ends in SetPose,
 * which stores the index in currentPose and plays that entry of poseAnims. A poster with a
 * negative pose plays defaultAnim instead and sets active to false, which greys out the buttons
 * drawn by Draw.
 */
using UnityEngine;
using System.Collections;

public class PoseOptions : MonoBehaviour {
	public CustomizerRobotInterface customizer;
	public ShareDesignScreen shareScreen;
	public PosterRenderer posterRenderer;
	
	public AudioAsset hoverSound;
	public AudioAsset clickSound;
	
	public OnGUILabel label;
	public GUIStyleAsset textStyle;
	public GUIStyleAsset nextButtonStyle;
	public GUIStyleAsset prevButtonStyle;
	
	public string[] poseAnims;
	public string defaultAnim;

	/// <summary>
	/// This is looked up with GetComponentInChildren on every access, so it always follows whatever
	/// object the handle currently points to.
	/// </summary>
	private Animation jeagerAnim { get { return customizer.handle.gameObject.GetComponentInChildren<Animation>(); } }

	private float alpha;
	private int? currentPose;

	private bool nextHover;
	private bool prevHover;
	private bool active = true;

	// Use this for initialization
	IEnumerator Start () {
		// Waits for the robot to exist, since every handler below plays on it.
		while (customizer.handle == null || !customizer.handle.isInstantiated) {
			yield return null;
		}

		shareScreen.onDeactivated += () => {
			jeagerAnim.Play(defaultAnim);
		};

		shareScreen.onActivated += () => {
			// Uses the poster's own pose when nothing has been picked yet or the last poster
			// turned posing off; otherwise the player's last pick is kept across visits.
			if (currentPose == null || !active) {
				SetPose(posterRenderer.postersGrid.currentPoster);
			} else {
				SetPose(currentPose.Value);
			}
		};

		posterRenderer.onPosterChanged += delegate(PosterItem poster) {
			SetPose(poster);
		};
	}
	
	public void Draw() {
		GUI.enabled = active;

		label.Draw();

		if (DrawButton(Master2D.Rectangle("SHARE_POSE_PREV"), prevButtonStyle.guiStyle, ref prevHover)) {
			// Wraps around: with 5 poses, stepping back from index 0 lands on 4, and stepping
			// forward from 4 lands on 0.
			currentPose--;
			if (currentPose < 0) {
				currentPose = poseAnims.Length - 1;
			}
			SetPose(currentPose.Value);
		}

		if (DrawButton(Master2D.Rectangle("SHARE_POSE_NEXT"), nextButtonStyle.guiStyle, ref nextHover)) {
			currentPose++;
			if (currentPose >= poseAnims.Length){
				currentPose = 0;
			}
			SetPose(currentPose.Value);
		}
		
		// Shows the pose as one-based, so index 2 of 5 reads "3 / 5". Shows "-" while no pose
		// has been set.
		string current = string.Format("{0} <b><color=white>{1}</color></b> / {2}", Localization.Translate("current_pose"), currentPose.HasValue ? (currentPose.Value + 1).ToString() : "-", poseAnims.Length.ToString());

		GUI.Label(Master2D.Rectangle("SHARE_POSE_CURRENT"), current, textStyle.guiStyle);

		GUI.enabled = true;
	}
	
	private bool DrawButton(Rect rect, GUIStyle style, ref bool hover) {
		var prevHover = hover;
		// Input.mousePosition counts y up from the bottom, while GUI rects count it down from the
		// top, so y is flipped; the hover sound plays only on the frame the pointer enters.
		hover = rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		if (hover && !prevHover) {
			AudioPlayer.Blast(hoverSound);
		}
		var clicked = GUI.Button(rect, GUIContent.none, style);
		if (clicked) {
			AudioPlayer.Blast(clickSound);
		}
		return clicked;
	}
	
	void SetPose(PosterItem poster) {
		if (poster.pose < 0) {
			jeagerAnim.Play(defaultAnim);
			active = false;
			return;
		}

		active = true;
		SetPose(poster.pose);
	}
	
	private void SetPose(int i) {
		currentPose = i;
		jeagerAnim.Play(poseAnims[i]);
	}

	public Coroutine FadeAlpha(float toAlpha, float duration, EasingType easingType) {
		label.FadeAlpha(toAlpha, duration, easingType);
		return StartCoroutine(DoFadeAlpha(toAlpha, duration, easingType));
	}

	IEnumerator DoFadeAlpha(float toAlpha, float duration, EasingType easingType) {
		var initAlpha = alpha;
		var t = new Timer(duration);
		while (t) {
			alpha = Mathf.Lerp(initAlpha, toAlpha, EasingFunction.Create(easingType).Ease(t.progress));
			yield return null;
		}
		alpha = toAlpha;
	}
}
