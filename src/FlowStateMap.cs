/*
 * Level-select state: opens ScreenMap with the theme music and returns to main on back or escape.
 * It starts a level when its button is pressed and the level is unlocked.
 */
using UnityEngine;

public class FlowStateMap : FlowState {
	
	public override void Initialize() {
		base.Initialize();
	}

	public override void Begin(params object[] parameters) {
		Metrics.PageView_MapScreen(User.instance.newUser);
		screenManager.Open("ScreenMap", MapOpened);
	}

	private void MapOpened() {
		SoundManager.instance.PlaySoundOnce("music", "Music_GameTheme", true);
	}
	
	private void OnButtonBack(Object obj) {
		SetState(FlowContext.stateMain);
	}
	
	public override void OnEscapeBack () {
		SetState(FlowContext.stateMain);
	}

	/// <summary>
	/// Maps "level1" to "level5" onto indices 0 to 4; any other id gives -1.
	/// </summary>
	private int GetIndexById(string id) {
		if (id == "level1") {
			return 0;
		} else if (id == "level2") {
			return 1;
		} else if (id == "level3") {
			return 2;
		} else if (id == "level4") {
			return 3;
		} else if (id == "level5") {
			return 4;
		}
		return -1;
	}

	private void OnButtonLevel(Object obj) {
		ButtonController button = (ButtonController)obj;
		// currentLevelIndex is stored before the null and locked checks, so it changes even when
		// the level does not start.
		User.instance.currentLevelIndex = GetIndexById(button.id);
		User.Level level = User.instance.GetLevel(User.instance.currentLevelIndex);
		if (level == null) {
			return;
		}
		if (level.locked) {
			Debug.Log("level locked");
			return;
		}
		User.instance.SendMessageStartLevel();
		// FlowStateResult.Begin reads this marker to time the round.
		TimeMarker.SetMarker("gameplay");
		SetState(FlowContext.stateGameplay);
	}
}
