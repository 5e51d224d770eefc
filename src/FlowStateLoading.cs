/*
 * Loading state: opens ScreenLoading and waits showTime seconds after it is shown. It then records
 * the time since the "loading" marker and loads the scene named by FrameworkLoaderController
 * asynchronously.
 */
using UnityEngine;
using System.Collections;

public class FlowStateLoading : FlowState {
	
	public float showTime = 0.5f;
	
	public override void Initialize() {
		base.Initialize();
	}

	public override void Begin(params object[] parameters) {
		Metrics.PageView_LoadingScreen();
		screenManager.Open("ScreenLoading", LoadingOpened);
	}

	private void LoadingOpened() {
		// GetInstance makes sure TimeEventManager.instance is set before the next line uses it.
		TimeEventManager.GetInstance();
		TimeEventManager.instance.Add(showTime, Done, null, null);
	}

	private void Done(object obj, float delta) {
		Metrics.StepTiming("LoadingScreen", TimeMarker.GetMarker("loading", true));
		// The coroutine is started by name, so it must match LoadGameScene exactly.
		StartCoroutine("LoadGameScene");
		Debug.Log("Loading complete");
	}

	private IEnumerator LoadGameScene() {
        AsyncOperation async = Application.LoadLevelAsync(FrameworkLoaderController.instance.sceneToLoadName);
        yield return async;
    }
}
