/*
 * Logs the intro page view and opens the intro screen; showTime seconds after it opens, it logs
 * the time since startup, sets a "loading" marker and moves to the loading state.
 */
using UnityEngine;

public class FlowStateIntro : FlowState {
	public float showTime = 2.0f;

	public override void Initialize () {
		base.Initialize ();
	}

	public override void Begin (params object[] parameters)
	{
		Metrics.PageView_IntroScreen();

		screenManager.Open("ScreenIntro", IntroOpened);
	}
	void IntroOpened() {
		TimeEventManager.GetInstance();
		TimeEventManager.instance.Add(showTime, Done);
	}
	void Done(object obj, float delta) {
		// Time.time is seconds since the game started, so this includes load time as well as the
		// showTime delay.
		Metrics.StepTiming("IntroScreen", Time.time);
		TimeMarker.SetMarker("loading");
		SetState(FlowContext.stateLoading);
	}
}
