/*
 * Shows the About popup over a prefab placed into its container at initialization; both the back
 * button and Escape close the popup, and the close callback then returns to the main state.
 */
using UnityEngine;

public class FlowStateAbout : FlowState{
	public override void Initialize () {
		base.Initialize ();

		PrefabReplacer replacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		Transform container = TransformUtil.GetComponent<Transform>("AboutImageContainer");
		replacer.Instantiate(container, "popup");
	}

	public override void Begin (params object[] parameters)
	{
		screenManager.OpenPopup("PopupAbout", AboutOpened);
	}
	void AboutOpened() {

	}
	void OnButtonBack(Object obj) {
		screenManager.ClosePopup(AboutClosed, true);
	}
	void AboutClosed() {
		SetState(FlowContext.stateMain);
	}
	public override void OnEscapeBack() {
		screenManager.ClosePopup(AboutClosed, true);
	}
}
