/*
 * Title state: Initialize puts the "mainImage" prefab into MainImageContainer, and Begin opens
 * ScreenMain and starts the theme music once it is shown. Its OnButton methods are reached by name
 * through ButtonController's SendMessage and pick the next state.
 */
using UnityEngine;

public class FlowStateMain : FlowState {
	
	public override void Initialize() {
		base.Initialize();
		TimeEventManager.GetInstance();
		PrefabReplacer prefabReplacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		Transform prefabContainer = TransformUtil.GetComponent<Transform>("MainImageContainer");
		prefabReplacer.Instantiate(prefabContainer, "mainImage");
	}

	public override void Begin(params object[] parameters) {
		Metrics.PageView_TitleScreen(User.instance.newUser);
		screenManager.Open("ScreenMain", MainOpened);
	}

	private void MainOpened() {
		SoundManager.instance.PlaySoundOnce("music", "Music_GameTheme", true);
	}

	private void OnButtonPlay(Object obj) {
		// A player who has not coloured the penguin yet goes to the editor with "newUser";
		// everyone else goes straight to the map.
		if (!User.instance.penguinColored) {
			SetState(FlowContext.stateEdit, "newUser");
		} else {
			SetState(FlowContext.stateMap);
		}
	}
	
	private void OnButtonInfo(Object obj) {
		SetState(FlowContext.stateAbout);
	}
	
	private void OnButtonHelp(Object obj) {
		Metrics.HelpButtonPressed_TitleScreen();
		SetState(FlowContext.stateHelp, "main");
	}
	
	private void OnButtonCreate(Object obj) {
		SetState(FlowContext.stateEdit, "main");
	}

	private void OnButtonOptions(Object obj) {
		SetState(FlowContext.stateOptions);
	}

    public void onExit(Object obj)
    {
        Debug.Log("exit");
		// Quits after a one-second delay; Invoke finds quit by its name.
		Invoke("quit", 1);
    }
	
	private void quit() {
		Debug.Log("exit 1");
		Application.Quit();
	}
}
