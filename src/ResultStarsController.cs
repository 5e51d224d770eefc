/*
 * Animates the result stars. Actualize sets the level, score and callback, and Update then counts
 * a shown score up from 0 to the real score over timeTotal. The star being reached is partly
 * filled, and each star whose threshold is passed is completed with a sound. Three thresholds in
 * level.scores and three stars are expected.
 */
using UnityEngine;

public class ResultStarsController : MonoBehaviour {
	
	public delegate void Callback();
	public UIPanel panel;
	
	public StarController[] stars;
	public float lapse = 2f;
	
	private float time;
	private float timeTotal;
	private int starsPrev;
	private int starsNext;
	
	private Callback callback;
	
	private User.Level level;
	
	private State state;
	public enum State {
		Idle,
		Filling,
		Waiting
	}
	
	private float score;
	
	/// <summary>
	/// Counts the thresholds passed, with an equal score counting as passed; with thresholds 100,
	/// 200 and 300, a score of 150 gives 1.
	/// </summary>
	private int GetIndexByScore(float score) {
		for (int i = 0; i < level.scores.Count; i++) {
			if (score < level.scores[i])
				return i;
		}
		return level.scores.Count;
	}
	
	private void Update() {
		if (state == State.Filling) {
			time += Time.deltaTime;
			float percentage = time / timeTotal;
			if (percentage > 1) {
				percentage = 1;
			}
			float scoring = score * percentage;
			starsPrev = starsNext;
			starsNext = GetIndexByScore(scoring);

			float starFilling = 0f;
			if (starsNext < 3) {
				if (starsNext > 0) {
					// Share of the gap between thresholds: 150 gives (150 - 100) / (200 - 100) =
					// 0.5 on star 1.
					starFilling = (scoring - level.scores[starsNext - 1]) / (level.scores[starsNext] - level.scores[starsNext - 1]);
				} else {
					starFilling = scoring / level.scores[starsNext];
				}
				stars[starsNext].SetFilling(starFilling);
			}
			
			// Each star passed since the previous frame completes and plays the sound. A value of
			// -1 skips the first frame.
			for (int i = starsPrev; starsPrev != -1 && i < starsNext; i++) {
				stars[i].SetComplete(null);
				SoundManager.instance.PlaySound("framework", "star", false);
			}
			if (time > timeTotal) {
				// Switching to Idle stops the animation, so the callback fires only once.
				state = State.Idle;
				if (callback != null) {
					callback();
				}
			}
		}
	}
	
	public void Actualize(User.Level level, int score, Callback callback) {
		this.level = level;
		this.score = score;
		this.callback = callback;
		state = State.Filling;
		time = 0;
		starsPrev = -1;
		starsNext = -1;
		// Counting time scales with the score against the third threshold and is capped at lapse:
		// lapse 2, score 150 and a third threshold of 300 give 1 s.
		timeTotal = lapse * score / level.scores[2];
		if (timeTotal > lapse) {
			timeTotal = lapse;
		}
	}
	
	public void Show() {
		if (panel != null) {
			panel.alpha = 1;
		}
	}
	
	public void Hide() {
		if (panel != null) {
			panel.alpha = 0;
		}
	}
	
	public void ResetStars() {
		for (int i = 0; i < stars.Length; i++) {
			stars[i].ResetFilling();
		}
	}
}
