/*
 * Shows the help popup and remembers, from Begin's string argument, where to go after it closes:
 * "newUser" resumes gameplay unpaused and clears the new-user flag, "pause" returns to the pause
 * state, and anything else, including null, returns to main.
 */
using UnityEngine;

public class FlowStateHelp : FlowState {
	string idBackTo;

	public override void Initialize () {
		base.Initialize ();

		PrefabReplacer replacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		Transform container = TransformUtil.GetComponent<Transform>("HelpImageContainer");
		replacer.Instantiate(container, "help");
	}

	public override void Begin (params object[] parameters)
	{
		Metrics.PageView_HelpScreen(User.instance.newUser);

		idBackTo = (string)parameters[0];
		screenManager.OpenPopup("PopupHelp", HelpOpened);
	}
	void HelpOpened() {

	}
	void OnButtonBack(Object obj) {
		if(idBackTo == "pause") {
			// Coming from pause passes false as the popup's second argument, as Escape does; every
			// other origin passes true.
			screenManager.ClosePopup(HelpClosed, false);
		} else {
			screenManager.ClosePopup(HelpClosed, true);
		}
	}
	void HelpClosed() {
		if(idBackTo == "newUser") {
			SetState(FlowContext.stateGameplay);
			User.instance.SendMessagePause(false);
			User.instance.newUser = false;
		} else if(idBackTo == "pause") {
			SetState(FlowContext.statePause);
		} else {
			SetState(FlowContext.stateMain);
		}
	}
	public override void OnEscapeBack() {
		screenManager.ClosePopup(HelpClosed, idBackTo != "pause");
	}
}
