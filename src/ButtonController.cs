/*
 * Turns a tap on a UI element into a delayed call. A press sets the Animator's "hold" flag and a
 * release plays "release". After the framework's global fade time, the method named by methodName
 * is sent to the GameObject named gameObjectName, with this button as the argument, and then a
 * click sound plays. The static currentButton lets only one button be pending at a time.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {
	
	/// <summary>
	/// Set from a release until OnDone ends; while it is non-null, every button ignores presses and
	/// releases.
	/// </summary>
	public static ButtonController currentButton;
	
	private Animator animatorButton;
	
	public string id;
	
	public string gameObjectName;
	public string methodName;
	
	public string soundId;
	
	// Use this for initialization
	void Start () {
		animatorButton = GetComponent<Animator>();
		if (animatorButton == null) {
			Debug.LogError("Animator must be placed in the same component than ButtonController");
		}
		UIEventTrigger trigger = gameObject.AddComponent<UIEventTrigger>();
		// The delegates find OnButtonHold and OnButtonRelease by name, so renaming those methods
		// breaks the binding.
		EventDelegate entryHold = new EventDelegate(this, "OnButtonHold");
		trigger.onPress.Add(entryHold);
		EventDelegate entryRelease = new EventDelegate(this, "OnButtonRelease");
		trigger.onRelease.Add(entryRelease);
	}
	
	public void OnButtonHold() {
		if (currentButton != null) {
			return;
		}
		animatorButton.SetBool("hold", true);
	}
	
	public void OnButtonRelease() {
		if (currentButton != null) {
			return;
		}
		currentButton = this;
		animatorButton.SetBool("hold", false);
		animatorButton.SetBool("release", true);
		TimeEventManager.instance.Add(FrameworkController.instance.globalFadeTime, OnDone, null, null);
	}
	
	private void OnDone(object obj, float delta) {
		Transform trans = TransformUtil.GetComponent<Transform>(gameObjectName);
		if (trans == null) {
			Debug.LogError("No Transform found with name " + gameObjectName);
			currentButton = null;
			return;
		}
		// The receiving handler gets this ButtonController, so it can read id;
		// FlowStateMap.OnButtonLevel relies on that cast.
		trans.gameObject.SendMessage(methodName, this);
		PressSound();
		currentButton = null;
	}

	private void PressSound() {
		// Any unrecognised or empty soundId falls back to btn_generic; for example "play" becomes
		// btn_play and "color" becomes penguin_color.
		string soundIdFramework = "btn_generic";
		if (string.IsNullOrEmpty(soundId)) {
			soundIdFramework = "btn_generic";
		}
		if (soundId == "close") {
			soundIdFramework = "btn_close";
		}
		if (soundId == "generic") {
			soundIdFramework = "btn_generic";
		}
		if (soundId == "play") {
			soundIdFramework = "btn_play";
		}
		if (soundId == "toggle") {
			soundIdFramework = "btn_toggle";
		}
		if (soundId == "color") {
			soundIdFramework = "penguin_color";
		}
		SoundManager.instance.PlaySound("framework", soundIdFramework, false);
	}
}
