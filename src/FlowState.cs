/*
 * Base flow state that, on Initialize, caches its FlowContext and the ScreenManager found by name,
 * and offers an empty OnEscapeBack hook.
 */
using UnityEngine;

public class FlowState : State {
	protected FlowContext flowContext;
	protected ScreenManager screenManager;

	public override void Initialize () {
		flowContext = (FlowContext)context;
		screenManager = TransformUtil.GetComponent<ScreenManager>("ScreenManager");

		if(screenManager == null) {
			Debug.LogError("ScreenManager not found");
		}
	}

	public virtual void OnEscapeBack() {

	}
}
