/*
 * In-game pause popup: Begin opens PopupPause, tells User to pause and syncs the music and sound
 * switches. Back or escape closes the popup, returns to gameplay and unpauses. Quit closes it,
 * goes to the main state and cancels the level. The toggles match the options popup but do not
 * save here.
 */
using UnityEngine;

public class FlowStatePause : FlowState {

	private SwitchElement switchControllerMusic;
	private SwitchElement switchControllerSound;
	
	public override void Initialize() {
		base.Initialize();
		
		switchControllerMusic = TransformUtil.GetComponent<SwitchElement>("PauseMusicButton");
		switchControllerSound = TransformUtil.GetComponent<SwitchElement>("PauseSoundButton");
		PrefabReplacer prefabReplacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		Transform prefabContainer = TransformUtil.GetComponent<Transform>("PauseImageContainer");
		prefabReplacer.Instantiate(prefabContainer, "popupPause");
	}

	public override void Begin(params object[] parameters) {
		screenManager.OpenPopup("PopupPause", PauseOpened);
		// The pause message goes out while the popup is still fading in.
		User.instance.SendMessagePause(true);
		
		switchControllerMusic.Set(User.instance.musicOn ? "On" : "Off");
		switchControllerSound.Set(User.instance.soundOn ? "On" : "Off");
	}
	
	private void PauseOpened() {
	}

	private void OnButtonBack(Object obj) {
		screenManager.ClosePopup(PauseClosed);
	}
	
	private void PauseClosed() {
		// Both steps run only after the popup's fade-out has finished; the gameplay state is set
		// before the unpause message.
		SetState(FlowContext.stateGameplay);
		User.instance.SendMessagePause(false);
	}
	
	public override void OnEscapeBack () {
		screenManager.ClosePopup(PauseClosed);
	}

	private void OnButtonMusicSwitch(Object obj) {
		User.instance.musicOn = !User.instance.musicOn;
		switchControllerMusic.Set(User.instance.musicOn ? "On" : "Off");
		SoundManager.instance.SetVolume("music", User.instance.musicOn ? 1f : 0f);
	}
	
	private void OnButtonSoundSwitch(Object obj) {
		User.instance.soundOn = !User.instance.soundOn;
		switchControllerSound.Set(User.instance.soundOn ? "On" : "Off");
		SoundManager.instance.SetVolume("game", User.instance.soundOn ? 1f : 0f);
		// Same volumes as in the options popup: "game" at 1 and "framework" at 0.75.
		SoundManager.instance.SetVolume("framework", User.instance.soundOn ? 0.75f : 0f);
	}
	
	private void OnButtonHelp(Object obj) {
		Metrics.HelpButtonPressed_InGamePauseScreen();
		SetState(FlowContext.stateHelp, "pause");
	}
	
	private void OnButtonQuit(Object obj) {
		screenManager.ClosePopup(PauseClosedOnQuit);
	}
	
	/// <summary>
	/// Called after the fade-out, so the level is cancelled only once the popup is gone.
	/// </summary>
	private void PauseClosedOnQuit() {
		SetState(FlowContext.stateMain);
		User.instance.SendMessageCancelLevel();
	}
}
