/*
 * Builds the gameplay GUI from a prefab once and anchors it to its container, then opens the
 * gameplay screen on each entry. A new user is sent to the help state with the game paused; the
 * pause button or Escape switches to the pause state.
 */
using UnityEngine;

public class FlowStateGameplay : FlowState {
	private GameObject gui;
	private Transform guiContainer;

	public override void Initialize () {
		base.Initialize ();

		guiContainer = TransformUtil.GetComponent<Transform>("GUIContainer");
		PrefabReplacer replacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		gui = replacer.Instantiate(guiContainer, "gui");

		UIWidget widget = gui.GetComponent<UIWidget>();
		widget.SetAnchor(guiContainer);
	}

	public override void Begin (params object[] parameters)
	{
		screenManager.Open("ScreenGameplay", GameplayOpened);
	}
	void GameplayOpened() {
		if(User.instance.newUser) {
			// The "newUser" argument tells the help state to resume gameplay, unpause and clear
			// the new-user flag when it closes.
			SetState(FlowContext.stateHelp, "newUser");
			User.instance.SendMessagePause(true);
		}
	}
	void OnButtonPause(Object obj) {
		SetState(FlowContext.statePause);
	}
	public override void OnEscapeBack() {
		SetState(FlowContext.statePause);
	}
}
