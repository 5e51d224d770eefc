/*
 * Result state after a level: Begin records metrics, opens ScreenResult, unlocks the next level on
 * a win and swaps in the "resultWon" or "resultLost" image. It then saves progress and hides the
 * button panel. Once the screen is shown, game-over music plays and, on a win, the stars fill; the
 * button panel then fades in over 0.4 s. Update restarts the theme when the game-over clip ends,
 * and the OnButton methods leave for congrats, map, main or a replay.
 */
using UnityEngine;



public class FlowStateResult : FlowState {
	
	private ResultStarsController resultStars;
	private UIPanel buttonPanel;
	private Transform resultbuttonCancel;
	private PrefabReplacer prefabReplacer;
	private Transform resultImageContainer;
	private GameObject resultGO;
	
	private AudioSource musicGameOver;
	/// <summary>
	/// True from ResultOpened until Update sees the clip stop, so the theme restarts only once.
	/// </summary>
	private bool musicGameOverPlaying;
	
	public override void Initialize() {
		base.Initialize();
		
		buttonPanel = TransformUtil.GetComponent<UIPanel>("ResultButtonPanel");
		resultStars = TransformUtil.GetComponent<ResultStarsController>("ResultStarsContainer");
		resultbuttonCancel = TransformUtil.GetComponent<Transform>("ResultButtonCancel");
		prefabReplacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		resultImageContainer = TransformUtil.GetComponent<Transform>("ResultImageContainer");
		
	}

	public override void Begin(params object[] parameters) {
		// Reads the "gameplay" marker set by FlowStateMap.OnButtonLevel.
		Metrics.ActionGameTiming(TimeMarker.GetMarker("gameplay", true));
		Metrics.PageView_ResultScreen(User.instance.newUser);
		screenManager.Open("ScreenResult", ResultOpened);
		
		if (User.instance.currentLevelWon) {
			// Level numbers in metrics are 1-based: winning index 0 unlocks index 1, which is
			// reported as level 2.
			if (User.instance.UnlockLevel(User.instance.currentLevelIndex + 1)) {
				Metrics.LevelUnlocked("ResultScreen", User.instance.currentLevelIndex + 2, User.instance.levels[User.instance.currentLevelIndex].stars);
			}
			
			// Removes the image from an earlier visit so only one result image sits in the
			// container.
			if (resultGO != null) {
				Destroy(resultGO);
			}
			resultGO = prefabReplacer.Instantiate(resultImageContainer, "resultWon");
			Debug.Log(resultGO.activeInHierarchy);
			resultGO.SendMessage("OnTint", SendMessageOptions.DontRequireReceiver);
			// The cancel button is hidden once every level is won.
			if (User.instance.HasWonAllLevels()) {
				resultbuttonCancel.gameObject.SetActive(false);
			} else {
				resultbuttonCancel.gameObject.SetActive(true);
			}
			resultStars.Show();
		} else {
			if (resultGO != null) {
				Destroy(resultGO);
			}
			resultStars.Hide();
			resultGO = prefabReplacer.Instantiate(resultImageContainer, "resultLost");
			resultGO.SendMessage("OnTint", SendMessageOptions.DontRequireReceiver);
			resultbuttonCancel.gameObject.SetActive(true);
		}
		User.instance.UpdateLevel();
		User.instance.SaveData();
		Metrics.LevelFinished("ResultScreen", User.instance.currentLevelWon ? "won" : "lose", User.instance.currentScore, User.instance.currentLevelIndex + 1);
		
		// Stars are emptied and the buttons made invisible until StarsDone fades them in.
		resultStars.ResetStars();
		SetPanelAlpha(0);
	}

	void Update() {
		// musicGameOver stays null until the first ResultOpened.
		if (musicGameOver == null)
			return;
		
		if (musicGameOverPlaying && !musicGameOver.isPlaying) {
			musicGameOverPlaying = false;
			SoundManager.instance.PlaySoundOnce("music", "Music_GameTheme", true);
		}
	}

	private void ResultOpened() {
		SoundManager.instance.Stop("music");
		musicGameOver = SoundManager.instance.PlaySoundOnce("music", "Music_GameOver", false);
		musicGameOverPlaying = true;
		User.Level level = User.instance.levels[User.instance.currentLevelIndex];
		// On a win, StarsDone is called by the star animation; on a loss, the fade starts straight
		// away.
		if (User.instance.currentLevelWon) {
			resultStars.Actualize(level, User.instance.currentScore, StarsDone);
			Metrics.StarsEarned("ResultScreen", level.stars, User.instance.currentLevelIndex + 1);
			if (User.instance.AchievedAllStarsInLevel()) {
				Metrics.LevelComplete("ResultScreen", User.instance.currentLevelIndex + 1);
			}
			if (User.instance.AchievedAllStars()) {
				Metrics.GameComplete("ResultScreen", User.instance.currentLevelIndex + 1);
			}
		} else {
			StarsDone();
		}
	}

	private void StarsDone() {
		// TimeEventManager calls OnPanelFadeIn during the 0.4 s and OnPanelFadeInEnd at its end.
		TimeEventManager.instance.Add(0.4f, OnPanelFadeInEnd, OnPanelFadeIn, null);
	}

	private void OnPanelFadeInEnd(object obj, float delta) {
		SetPanelAlpha(1);
	}

	private void OnPanelFadeIn(object obj, float delta) {
		// delta is used as the elapsed time: 0.2 s gives an alpha of 0.5.
		SetPanelAlpha(delta / 0.4f);
	}
	

	private void OnButtonOk(Object obj) {
		// Congrats comes only when this win completes every level and this is the last level;
		// otherwise the map is reached through the inter-loading state.
		if (User.instance.currentLevelWon && User.instance.HasWonAllLevels() && User.instance.IsLastLevel()) {
			SetState(FlowContext.stateCongrats);
		} else {
			SetState(FlowContext.stateInterLoading, FlowContext.stateMap);
		}
	}
	
	private void OnButtonCancel(Object obj) {
		Metrics.LevelQuit("ResultScreen", User.instance.currentLevelIndex + 1);
		SetState(FlowContext.stateInterLoading, FlowContext.stateMain);
	}		
	
	private void OnButtonReplay(Object obj) {
		Metrics.LevelReplay("ResultScreen", User.instance.currentLevelIndex + 1);
		// Replay goes straight to gameplay, without the inter-loading state.
		User.instance.SendMessageRestartLevel();
		SetState(FlowContext.stateGameplay);
	}		

	private void SetPanelAlpha(float alpha) {
		buttonPanel.alpha = alpha;
	}
}
