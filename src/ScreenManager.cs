/*
 * Owns every Panel.Screen under it and keeps one current screen and one popup. Open fades the old
 * screen out at depthScreen while the new one fades in above it at depthScreen + 1; the very first
 * screen uses ForceOpen and appears at once. Popups sit at depthPopup + 1 over a shadow panel at
 * depth 5, which Update fades linearly over shadowLapse. Callbacks are handed to the screen and
 * fire when its transition ends.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {
	
	private Panel.Screen[] screens;
	
	private Panel.Screen screen;
	private Panel.Screen popup;
	
	public int depthScreen;
	public int depthPopup = 10;
	public UIPanel shadow;
	public float shadowLapse = 0.5f;
	private ShadowState shadowState;
	private float shadowTime;

	private void Awake() {
		// Passing true also finds screens that start inactive.
		screens = gameObject.GetComponentsInChildren<Panel.Screen>(true);
		for (int i = 0; i < screens.Length; i++) {
			screens[i].Initialize();
		}
		if (shadow != null) {
			shadow.gameObject.SetActive(true);
			shadow.depth = 5;
			shadow.alpha = 0;
		}
	}
	
	private void Update() {
		if (shadow != null) {
			if (shadowState == ShadowState.FadeIn) {
				shadowTime += Time.deltaTime;
				if (shadowTime > shadowLapse) {
					shadowTime = shadowLapse;
					shadowState = ShadowState.In;
				}
				// With shadowLapse 0.5, 0.25 s into a fade gives an alpha of 0.5.
				shadow.alpha = shadowTime / shadowLapse;
			} else if (shadowState == ShadowState.FadeOut) {
				shadowTime -= Time.deltaTime;
				if (shadowTime < 0f) {
					shadowTime = 0f;
					shadowState = ShadowState.Out;
				}
				shadow.alpha = shadowTime / shadowLapse;
			}
		}
	}
	
	private void ShowShadow() {
		shadowState = ShadowState.FadeIn;
	}
	
	private void HideShadow() {
		shadowState = ShadowState.FadeOut;
	}

	public Panel.Screen Get(string id) {
		if (screens == null) {
			Debug.LogError("Trying to access a list not filled yet!");
			return null;
		}
		for (int i = 0; i < screens.Length; i++) {
			// Matches on the GameObject name, so the ids the states pass must equal those names.
			if (screens[i].name == id) {
				return screens[i];
			}
		}
		Debug.LogWarning("There's no screen named [" + id + "] registered");
		return null;
	}
	
	public void Open(string id, Panel.Screen.Callback callback = null) {
		Panel.Screen screenTarget = Get(id);
		if (screenTarget == null)
			return;
		if (screen != null) {
			// Reopening the current screen is ignored, and the callback given never runs.
			if (id == screen.name)
				return;
			screen.SetDepth(depthScreen);
			screen.Close(null); // deactivate then
			screen = null;
			
			screenTarget.SetDepth(depthScreen + 1);
			screenTarget.Open(callback);
		} else {
			screenTarget.SetDepth(depthScreen + 1);
			screenTarget.ForceOpen(callback);
		}
		screen = screenTarget;
	}
	
	public void Close(Panel.Screen.Callback callback = null) {
		if (screen == null)
			return;
		screen.SetDepth(depthScreen);
		screen.Close(callback);
		screen = null;
	}
	
	public void OpenPopup(string id, Panel.Screen.Callback callback = null) {
		Panel.Screen popupTarget = Get(id);
		if (popupTarget == null)
			return;
		// The shadow starts fading in before the same-popup check.
		ShowShadow();
		if (popup != null) {
			if (id == popup.name)
				return;
			popup.SetDepth(depthPopup);
			popup.Close(null);
			popup = null;
		}

		popupTarget.SetDepth(depthPopup + 1);
		popupTarget.Open(callback);
		popup = popupTarget;
		if (screen != null) {
			// Lets the screen beneath disable its colliders while the popup is open.
			screen.OnPopupOpen();
		}
	}
	
	public void ClosePopup(Panel.Screen.Callback callback = null, bool hideShadow = true) {
		if (popup == null)
			return;
		popup.SetDepth(depthPopup);
		popup.Close(callback);
		popup = null;
		if (screen) {
			screen.OnPopupClosed();
		}
		if (hideShadow) {
			HideShadow();
		}
	}
	
	/// <summary>
	/// Out is the first member, so a new manager starts with the shadow state Out.
	/// </summary>
	private enum ShadowState {
		Out,
		FadeOut,
		In,
		FadeIn
	}
}
