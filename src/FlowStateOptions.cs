/*
 * Options popup state: Initialize caches the three switches and places the "popupOptions" prefab,
 * and Begin opens PopupOptions and sets the switches from User settings. The toggles change User
 * and the SoundManager volumes at once. Settings are saved only after the popup, closed by back or
 * escape, has finished its fade-out, which then returns to the main state.
 */
using UnityEngine;

public class FlowStateOptions : FlowState {
	
	private SwitchElement switchControllerMusic;
	private SwitchElement switchControllerSound;
	private SwitchElement switchControllerLanguage;
	
	public override void Initialize() {
		base.Initialize();
		
		switchControllerMusic = TransformUtil.GetComponent<SwitchElement>("OptionMusicButton");
		switchControllerSound = TransformUtil.GetComponent<SwitchElement>("OptionSoundButton");
		switchControllerLanguage = TransformUtil.GetComponent<SwitchElement>("OptionLanguageButton");
		PrefabReplacer prefabReplacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		Transform prefabContainer = TransformUtil.GetComponent<Transform>("OptionsImageContainer");
		prefabReplacer.Instantiate(prefabContainer, "popupOptions");

	}

	public override void Begin(params object[] parameters) {
		screenManager.OpenPopup("PopupOptions", OptionsOpened);
		switchControllerMusic.Set(User.instance.musicOn ? "On" : "Off");
		switchControllerSound.Set(User.instance.soundOn ? "On" : "Off");
		switchControllerLanguage.Set(User.instance.language);
	}
	
	private void OptionsOpened() {
	}
	
	private void OnButtonBack(Object obj) {
		screenManager.ClosePopup(OptionsClosed);
	}
	
	/// <summary>
	/// Runs as the close callback, so saving and the state change wait for the fade-out to end.
	/// </summary>
	private void OptionsClosed() {
		User.instance.SaveData();
		SetState(FlowContext.stateMain, null);
	}
	
	public override void OnEscapeBack () {
		screenManager.ClosePopup(OptionsClosed);
	}
	
	private void OnButtonMusicSwitch(Object obj) {
		User.instance.musicOn = !User.instance.musicOn;
		switchControllerMusic.Set(User.instance.musicOn ? "On" : "Off");
		// The music channel is either at full volume or muted.
		SoundManager.instance.SetVolume("music", User.instance.musicOn ? 1f : 0f);
	}
	
	private void OnButtonSoundSwitch(Object obj) {
		User.instance.soundOn = !User.instance.soundOn;
		switchControllerSound.Set(User.instance.soundOn ? "On" : "Off");
		// The sound toggle drives two channels: "game" at 1 and "framework", which carries button
		// clicks and star sounds, at 0.75; both go to 0 when off.
		SoundManager.instance.SetVolume("game", User.instance.soundOn ? 1f : 0f);
		SoundManager.instance.SetVolume("framework", User.instance.soundOn ? 0.75f : 0f);
	}
	
	private void OnButtonLanguageChange(Object obj) {
		string nextId = switchControllerLanguage.GetNextId(User.instance.language);
		// A null next id leaves the language unchanged.
		if (nextId == null)
			return;
		// Logged before ChangeLanguage, so the metric receives the language being left.
		Metrics.LanguageChanged("OptionsScreen", User.instance.language);
		switchControllerLanguage.Set(nextId);
		User.instance.ChangeLanguage(nextId);
	}
}
