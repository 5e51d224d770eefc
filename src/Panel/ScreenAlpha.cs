/*
 * Fades a screen along an AnimationCurve. Alpha is the curve's value at alphaTime times 1.1, and
 * alphaTime runs up to the last key's time when opening and back to 0 when closing. Colliders
 * under the panel are enabled only while the screen is fully open and no popup covers it.
 */
using UnityEngine;

namespace Panel {
	public class ScreenAlpha : Screen {
		
		public AnimationCurve curve;
		private float alphaTime;
		private float alphaLapse;
		
		private Collider[] colliders;
		
		private void Awake() {
		}
		
		public override void Initialize () {
			base.Initialize ();
			colliders = panel.GetComponentsInChildren<Collider>(true);
			EnableColliders(false);
		}
		
		public override void OnPopupOpen () {
			EnableColliders(false);
		}
		
		public override void OnPopupClosed () {
			EnableColliders(true);
		}
		
		private void Start() {
			// With a last key at 0.5 s, fading in takes about 0.5 s; Start runs when the screen is
			// first activated, before its first Update.
			alphaLapse = curve.keys[curve.keys.Length - 1].time;
			alphaTime = 0f;
		}
		
		private void EnableColliders(bool value) {
			for (int i = 0; i < colliders.Length; i++) {
				colliders[i].enabled = value;
			}
		}
		
		private void Update() {
			// Checked before the Deactivating branch, so the fade-out starts in the same frame.
			if (state == State.DeactiveStart) {
				state = State.Deactivating;
				EnableColliders(false);
			}
			if (state == State.ForceActive) {
				alphaTime = alphaLapse;
				SetAlpha(curve.Evaluate(alphaTime) * 1.1f);
				state = State.Active;
				EnableColliders(true);
				if (callback != null) {
					callback();
					// Cleared after the call, so each callback runs once.
					callback = null;
				}
			}
			if (state == State.Activating) {
				alphaTime += Time.deltaTime;
				SetAlpha(curve.Evaluate(alphaTime) * 1.1f);
				if (alphaTime > alphaLapse) {
					alphaTime = alphaLapse;
					state = State.Active;
					EnableColliders(true);
					if (callback != null) {
						callback();
						callback = null;
					}
				}
			}
			if (state == State.Deactivating) {
				alphaTime -= Time.deltaTime;
				SetAlpha(curve.Evaluate(alphaTime) * 1.1f);
				if (alphaTime <= 0f) {
					alphaTime = 0f;
					state = State.Deactive;
					SetActive(false);
					if (callback != null) {
						callback();
						callback = null;
					}
				}
			}
		}
	}
}
