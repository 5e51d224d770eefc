/*
 * Builds the Loader scene in code: a loader controller pointed at the scene named "Game", two
 * analytics components, a flow context with an intro state and a loading state, and a screen
 * manager holding the two matching screens.
 */
using UnityEngine;

/// <summary>
/// The Loader scene: intro and loading screens, then the Game scene.
/// </summary>
public static class LoaderScene {
	
	public static void Build() {
		// "Game" must match the name Program.Start registers for GameScene.Build.
		SceneParts.Add("FrameworkLoaderController", null).AddComponent<FrameworkLoaderController>().sceneToLoadName = "Game";
		
		GameObject analytics = SceneParts.Add("Analytics", null);
		analytics.AddComponent<Disney.DMOAnalytics.DMOAnalyticsAutoLog>();
		analytics.AddComponent<DMOAnalyticsConfig>();
		
		Transform flow = SceneParts.Add("FlowContext", null).AddComponent<FlowContext>().transform;
		SceneParts.Add("StateIntro", flow).AddComponent<FlowStateIntro>();
		SceneParts.Add("StateLoading", flow).AddComponent<FlowStateLoading>();
		
		Transform screens = SceneParts.Add("ScreenManager", null).AddComponent<ScreenManager>().transform;
		// The label gets fixed text and a null textId, so SceneParts.Label adds no SwitchText and
		// the text stays as set here.
		SceneParts.Label("IntroLabel", SceneParts.Screen("ScreenIntro", screens), null).text = "Intro";
		SceneParts.Label("LoadingLabel", SceneParts.Screen("ScreenLoading", screens), null).text = "Loading...";
	}
}
