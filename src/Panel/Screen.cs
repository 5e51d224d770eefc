/*
 * Base screen: Initialize finds the UIPanel on this GameObject and starts the screen hidden,
 * inactive and transparent. Open, ForceOpen and Close only store the callback and a target State.
 * A subclass's Update, such as ScreenAlpha's, performs the transition and calls the callback,
 * while ScreenManager makes these calls.
 */
using UnityEngine;

namespace Panel {
	public class Screen : MonoBehaviour {
		public delegate void Callback();
		
		public enum State {
			Activating,
			Active,
			ForceActive,
			DeactiveStart,
			Deactivating,
			Deactive
		}
		protected State state;
		
		protected UIPanel panel;
		protected Callback callback;

		public virtual void Initialize() {
			UIPanel[] panels = gameObject.GetComponentsInChildren<UIPanel>(true);
			if (panels == null) {
				Debug.LogWarning("PanelGroup attached to a GO without UIPanel");
				return;
			}
			// Only a UIPanel on this GameObject itself is kept, not one on a child; SetAlpha and
			// SetDepth need it.
			for (int i = 0; i < panels.Length; i++) {
				if (panels[i].gameObject == gameObject)
					panel = panels[i];
			}
			state = State.Deactive;
			SetActive(false);
			SetAlpha(0f);
		}
		
		public void SetAlpha(float alpha) {
			panel.alpha = alpha;
		}
		
		public void Open(Callback callback) {
			this.callback = callback;
			state = State.Activating;
			SetActive(true);
		}
		
		public void ForceOpen(Callback callback) {
			this.callback = callback;
			state = State.ForceActive;
			SetActive(true);
		}

		/// <summary>
		/// The GameObject stays active here; the subclass deactivates it when its fade ends.
		/// </summary>
		public void Close(Callback callback) {
			this.callback = callback;
			state = State.DeactiveStart;
		}
		
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		
		public void SetDepth(int depth) {
			panel.depth = depth;
		}
		
		public virtual void OnPopupOpen() {
		}
		
		public virtual void OnPopupClosed() {
		}
	}
}
