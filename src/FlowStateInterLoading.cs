/*
 * Shows an interstitial loading screen, waits showTime seconds after it opens, and then switches
 * to the state index given as Begin's first argument.
 */
using UnityEngine;

public class FlowStateInterLoading : FlowState {
	int whereTo;
	GameObject image;
	public float showTime = 2.0f;

	public override void Initialize () {
		base.Initialize ();
		image = TransformUtil.GetComponent<Transform>("LoadingInterImage").gameObject;
	}

	public override void Begin (params object[] parameters)
	{
		screenManager.Open("ScreenInterLoading", LoadingOpened);

		// The argument must be a boxed int, such as FlowContext.stateGameplay; a string or missing
		// argument throws here.
		whereTo = (int)parameters[0];
		image.SendMessage("OnTint", SendMessageOptions.DontRequireReceiver);
	}
	void LoadingOpened() {
		// GetInstance is called before instance is read; its return value is discarded.
		TimeEventManager.GetInstance();
		TimeEventManager.instance.Add(showTime, Done);
	}
	void Done(object obj, float delta) {

		SetState(whereTo);
	}
}
