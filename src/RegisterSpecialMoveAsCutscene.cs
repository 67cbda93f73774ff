/*
 * Makes each special move count as a cutscene. Activation adds this component to the tagged
 * CutsceneManager, and the move ending removes it again.
 */
using UnityEngine;

public class RegisterSpecialMoveAsCutscene : MonoBehaviour {
	public SpecialMoveManager specialMoveManager;
	private CutsceneManager _cutsceneManager;

	CutsceneManager cutsceneManager {
		get {
			// Finds the tagged manager on first use and caches it. The ?? is a plain C# null test,
			// not Unity's destroyed-object check.
			return _cutsceneManager ?? (_cutsceneManager = Hierarchy.GetComponentWithTag<CutsceneManager>("CutsceneManager"));
		}
	}

	void Start() {
		specialMoveManager.onMoveActivated.Subscribe(OnMoveActivated);
		specialMoveManager.onMoveEnded.Subscribe(OnMoveEnded);
	}

	void OnMoveActivated(SpecialMove move) {
		cutsceneManager.AddCutscene(this);
	}

	void OnMoveEnded(SpecialMove move) {
		cutsceneManager.RemoveCutscene(this);
	}

	void OnDestroy() {
		// Unity's bool conversion skips either step if that object has already been destroyed
		// during teardown.
		if(cutsceneManager) cutsceneManager.RemoveCutscene(this);
		if (specialMoveManager) {
			specialMoveManager.onMoveActivated.Unsubscribe(OnMoveActivated);
			specialMoveManager.onMoveEnded.Unsubscribe(OnMoveEnded);
		}
	}
}
