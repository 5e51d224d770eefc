/*
 * Checks single rules of the game's parts directly rather than through whole play. It covers user
 * levels and stars, the score multiplier, penguin movement and overload, thrower choice, the bag
 * stack and flow states. It also covers screens, sounds, switches and languages, the balance
 * config, result stars, button timing and timers. Every test except the first starts a Play so the
 * game's instances exist, then calls their methods. Private members are reached by name through
 * Call and Field, so renaming one in the game breaks these tests only at run time.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on, part by part.</summary>
public class RulesTests
{
	/// <summary>
	/// Only non-public instance members match; for a public or static name GetMethod or GetField
	/// returns null and the helper throws a NullReferenceException.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>
	/// Exceptions thrown by the called method arrive wrapped in a TargetInvocationException.
	/// </summary>
	static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, Hidden).Invoke(target, args);
	}

	/// <summary>
	/// For value types T must be the field's exact type, since the cast unboxes the value.
	/// </summary>
	static T Field<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, Hidden).GetValue(target);
	}

	[Fact]
	public void UserStarsCountTheThresholdsReached()
	{
		User.Level level = new User.Level();
		// With no thresholds any score gives 0 stars; with 100, 250 and 400, a score of 99 gives
		// 0, exactly 250 gives 2 and 1000 gives 3.
		Assert.Equal(0, Stars(level, 500));
		level.AddScore(100);
		level.AddScore(250);
		level.AddScore(400);
		Assert.Equal(0, Stars(level, 99));
		Assert.Equal(2, Stars(level, 250));
		Assert.Equal(3, Stars(level, 1000));
	}

	/// <summary>
	/// Sets the score then recomputes, on the same level each time, so every call overwrites the
	/// last.
	/// </summary>
	static int Stars(User.Level level, int score)
	{
		level.score = score;
		level.UpdateStars();
		return level.stars;
	}

	[Fact]
	public void UserScoreWinsAtTheFirstThresholdAndKeepsTheBest()
	{
		using (Play.Title())
		{
			User user = User.instance;
			// SetScore is private; 100 reaches the first threshold and wins, while 99 loses but
			// the best score stays 100.
			Call(user, "SetScore", 100);
			Assert.True(user.currentLevelWon);
			Assert.Equal(1, user.levels[0].stars);
			Call(user, "SetScore", 99);
			Assert.False(user.currentLevelWon);
			Assert.Equal(100, user.levels[0].score);
			Call(user, "SetScore", 400);
			Assert.Equal(3, user.levels[0].stars);
		}
	}

	[Fact]
	public void UserLevelsUnlockOnceAndReportProgress()
	{
		using (Play.Title())
		{
			User user = User.instance;
			// Indices outside 0 to 4 and an already unlocked level return false;
			// GetLastLevelUnlocked counts from 1, so with only level 0 unlocked it gives 1.
			Assert.False(user.UnlockLevel(-1));
			Assert.False(user.UnlockLevel(5));
			Assert.False(user.UnlockLevel(0));
			Assert.Equal(1, user.GetLastLevelUnlocked());
			Assert.True(user.UnlockLevel(1));
			Assert.Equal(2, user.GetLastLevelUnlocked());
			Assert.Null(user.GetLevel(5));
			Assert.False(user.HasWonAllLevels());
			for (int i = 0; i < 5; i++)
			{
				user.UnlockLevel(i);
				user.levels[i].stars = 3;
			}
			Assert.Equal(5, user.GetLastLevelUnlocked());
			Assert.True(user.HasWonAllLevels());
			Assert.True(user.AchievedAllStars());
			// One star on level 4 still counts as all levels won, but not as all stars.
			user.levels[4].stars = 1;
			Assert.True(user.HasWonAllLevels());
			Assert.False(user.AchievedAllStars());
			user.currentLevelIndex = 4;
			Assert.True(user.IsLastLevel());
			Assert.False(user.AchievedAllStarsInLevel());
			user.currentLevelIndex = 3;
			Assert.False(user.IsLastLevel());
			Assert.True(user.AchievedAllStarsInLevel());
		}
	}

	[Fact]
	public void UserSixthLevelScoresWrapToTheFirstLevel()
	{
		using (Play.Title())
		{
			// Level thresholds come from the shipped balance; OnAddLevelScores appends to level
			// 0's list rather than replacing it.
			Assert.Equal(new List<int> { 100, 250, 400 }, User.instance.levels[0].scores);
			Assert.Equal(new List<int> { 300, 850, 1400 }, User.instance.levels[4].scores);
			User.instance.OnAddLevelScores(new int[] { 7 });
			Assert.Equal(new List<int> { 100, 250, 400, 7 }, User.instance.levels[0].scores);
		}
	}

	[Fact]
	public void ScoreMultiplierGrowsToItsCapAndResets()
	{
		using (Play.Title())
		{
			Score score = Gameplay.instance.score;
			for (int i = 0; i < 7; i++)
				score.AddPoints();
			// Each AddPoints adds 10 × the multiplier, then raises it up to MaxMultiplier, 5 here:
			// 10 + 20 + 30 + 40 + 50 + 50 + 50 = 250.
			Assert.Equal(10 * (1 + 2 + 3 + 4 + 5 + 5 + 5), score.GetPoints());
			Assert.True(TransformUtil.GetComponent<Transform>("Multiplier5").gameObject.activeSelf);
			score.ResetMultiplier();
			score.AddPoints();
			// ResetMultiplier returns it to 1, so one more bag adds 10, and the ScoreValue label
			// follows.
			Assert.Equal(260, score.GetPoints());
			Assert.Equal("260", TransformUtil.GetComponent<UILabel>("ScoreValue").text);
			ConfigManager.instance.GetBalanceByLevel(Gameplay.instance.currentLevel).MaxMultiplier = 3;
			score.ResetPoints();
			for (int i = 0; i < 4; i++)
				score.AddPoints();
			// ResetPoints also resets the multiplier, as the sum starts again at 10; with a cap of
			// 3 it is 10 + 20 + 30 + 30 = 90.
			Assert.Equal(10 * (1 + 2 + 3 + 3), score.GetPoints());
		}
	}

	[Fact]
	public void BagsOnTheGroundAndDeathResetTheMultiplier()
	{
		Random.seed = 3;
		using (Play play = Play.Level1())
		{
			Gameplay.instance.score.AddPoints();
			Assert.Equal(2, Field<int>(Gameplay.instance.score, "multiplier"));
			// The penguin is left still, so within six seconds a bag is expected to land and reset
			// the multiplier; an anvil hit resets it too.
			play.Run("wait 6");
			Assert.Equal(1, Field<int>(Gameplay.instance.score, "multiplier"));
			Gameplay.instance.score.AddPoints();
			Gameplay.instance.penguin.OnImpact(ThrowObject.Kind.Anvil);
			Assert.Equal(1, Field<int>(Gameplay.instance.score, "multiplier"));
		}
	}

	[Fact]
	public void PenguinStaysInItsLimitsAndUnloadsOnlyInTheAreaWithBags()
	{
		using (Play play = Play.Level1())
		{
			Penguin penguin = Gameplay.instance.penguin;
			// Dragging far right stops at x 4 and far left at -5.5; releasing in the unload area
			// with no bags piles nothing.
			play.Run("press 1020 200", "drag 1020 200");
			Assert.Equal(4f, penguin.transform.position.x);
			play.Run("drag 5 200", "drag 5 200", "release");
			Assert.Equal(-5.5f, penguin.transform.position.x);
			Assert.Equal(0, Field<int>(Gameplay.instance.beanBagStack, "bags"));
			penguin.AddBag();
			// A carried bag stays through a release mid screen and is unloaded only by a release
			// at the left edge.
			play.Run("press 512 200", "drag 512 200", "release");
			Assert.Equal(1, penguin.GetBagCount());
			play.Run("press 5 200", "drag 5 200", "release");
			Assert.Equal(0, penguin.GetBagCount());
			Assert.Equal(1, Field<int>(Gameplay.instance.beanBagStack, "bags"));
		}
	}

	[Fact]
	public void PenguinOverloadsAtTheSixthBag()
	{
		using (Play play = Play.Level1())
		{
			Penguin penguin = Gameplay.instance.penguin;
			// Four bags start the overload loop and the fifth is still carried; the sixth kills
			// the penguin and swaps the loop for the overload sound.
			for (int i = 0; i < 4; i++)
				penguin.OnImpact(ThrowObject.Kind.BeanBag);
			string look = play.Run("look");
			Assert.Contains("SFX_MG_2013_BeanCounters_PlayerOverloadBagsLoop", look);
			penguin.OnImpact(ThrowObject.Kind.BeanBag);
			Assert.False(penguin.died);
			penguin.OnImpact(ThrowObject.Kind.BeanBag);
			look = play.Run("look");
			Assert.True(penguin.died);
			Assert.Contains("sprite PenguinBody: Overburden", look);
			Assert.Contains("SFX_MG_2013_BeanCounters_BagOverloadPlayer", look);
			Assert.DoesNotContain("PlayerOverloadBagsLoop", look);
		}
	}

	[Fact]
	public void ThrowerFollowsPercentsButNeverRepeatsAHazard()
	{
		using (Play.Title())
		{
			Thrower thrower = Gameplay.instance.thrower;
			// Only index 2 (FlowerPot) has weight, yet a hazard never follows a hazard, so the
			// second throw is a bean bag; the test expects FindObjectsOfType to list them in throw
			// order.
			thrower.SetPercent(0, 0);
			thrower.SetPercent(1, 0);
			thrower.SetPercent(2, 100);
			thrower.SetPercent(3, 0);
			Call(thrower, "Throw");
			Call(thrower, "Throw");
			Call(thrower, "Throw");
			ThrowObject[] thrown = Object.FindObjectsOfType<ThrowObject>();
			Assert.Equal(new[] { ThrowObject.Kind.FlowerPot, ThrowObject.Kind.BeanBag, ThrowObject.Kind.FlowerPot },
				System.Array.ConvertAll(thrown, t => t.kind));
		}
	}

	[Fact]
	public void BeanBagStackColumnsAndCompletion()
	{
		using (Play.Title())
		{
			BeanBagStack stack = Gameplay.instance.beanBagStack;
			// Column count follows the maximum: 30 bags give 16 columns, 75 give 25.
			stack.SetMaxBags(30);
			Assert.Equal(16, Field<int>(stack, "stackAmount"));
			stack.SetMaxBags(75);
			Assert.Equal(25, Field<int>(stack, "stackAmount"));
			stack.SetMaxBags(3);
			stack.ResetBags();
			int completed = 0;
			stack.onBagsCompleted = () => completed++;
			// With a maximum of 3, the third bag fires onBagsCompleted once and is not piled,
			// leaving two piled sprites; onBagsChanged is cleared so no other handler runs.
			stack.onBagsChanged = null;
			for (int i = 0; i < 3; i++)
				stack.AddBag();
			Assert.Equal(1, completed);
			Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<SpriteRenderer>(), r => r.name == "PiledBag(Clone)").Length);
		}
	}

	[Fact]
	public void ContextFindsStatesAndIgnoresUnknownOnes()
	{
		using (Play.Title())
		{
			FlowContext flow = FrameworkController.instance.flowContext;
			// Ids map to indices and unknown ones to -1; the string form of GetState matches the
			// class name FlowStatePause, not the id StatePause.
			Assert.Equal(FlowContext.stateMap, flow.GetStateIndex("StateMap"));
			Assert.Equal(-1, flow.GetStateIndex("StateNone"));
			Assert.Equal("StateHelp", flow.GetState<FlowStateHelp>().id);
			Assert.Equal("StatePause", flow.GetState("FlowStatePause").id);
			Assert.Null(flow.GetState("Nothing"));
			State main = flow.GetState();
			// An unknown id or an index out of range leaves the current state as it was.
			flow.SetState("StateNone");
			flow.SetState(99);
			Assert.Same(main, flow.GetState());
		}
	}

	[Fact]
	public void ScreenManagerReopensNothingAndReplacesPopups()
	{
		using (Play play = Play.Title())
		{
			ScreenManager screens = TransformUtil.GetComponent<ScreenManager>("ScreenManager");
			bool reopened = false;
			// Opening the screen already shown must not run its callback.
			screens.Open("ScreenMain", () => reopened = true);
			play.Run("wait 1");
			Assert.False(reopened);
			screens.OpenPopup("PopupAbout");
			// Popup buttons cannot be clicked 0.1 s into the opening, and the title's buttons stay
			// blocked behind the popup.
			Assert.Contains("cannot click ButtonAboutBack", play.Run("wait 0.1", "click ButtonAboutBack"));
			Assert.Contains("cannot click ButtonInfo", play.Run("wait 1", "click ButtonInfo"));
			// A line that cannot be read is answered, runs no frame, and the game goes on.
			float time = Time.time;
			foreach (string mistyped in new[] { "click", "wait", "key", "drag", "press 10", "wait x", "key Nope" })
				Assert.Equal("cannot read: " + mistyped + "\n", play.Run(mistyped));
			Assert.Equal(time, Time.time);
			play.Run("wait 1");
			// A second popup replaces the first: only help's back button is clickable, and closing
			// it leaves the shadow over the title.
			screens.OpenPopup("PopupHelp");
			string look = play.Run("wait 1", "look");
			Assert.Contains("panels: Shadow, ScreenMain, PopupHelp", look);
			Assert.Contains("buttons: ButtonHelpBack\n", look);
			screens.ClosePopup(null, false);
			Assert.Contains("panels: Shadow, ScreenMain\n", play.Run("wait 1", "look"));
		}
	}

	[Fact]
	public void SoundsAreReusedGroupedPausedAndLookedUp()
	{
		using (Play play = Play.Title())
		{
			SoundManager sounds = SoundManager.instance;
			AudioSource first = sounds.PlaySound("framework", "star");
			// PlaySoundOnce returns the source already playing that clip, and a second later
			// PlaySound reuses it without adding a source.
			Assert.Same(first, sounds.PlaySoundOnce("framework", "star"));
			play.Run("wait 1");
			int sources = Object.FindObjectsOfType<AudioSource>().Length;
			Assert.Same(first, sounds.PlaySound("framework", "star"));
			Assert.Equal(sources, Object.FindObjectsOfType<AudioSource>().Length);
			Assert.Equal(0.75f, first.volume);
			// Group volume starts at 0.75 and SetVolume changes sources already playing; Pause
			// holds through a second of frames.
			sounds.SetVolume("framework", 0.5f);
			Assert.Equal(0.5f, first.volume);
			sounds.Pause("framework");
			play.Run("wait 1");
			Assert.False(first.isPlaying);
			sounds.Resume("framework");
			Assert.True(first.isPlaying);
			// An unknown group or clip returns null and prints a warning.
			Assert.Null(sounds.PlaySound("nothing", "star"));
			Assert.Null(sounds.PlaySound("framework", "nothing"));
			Assert.Contains("[warning] SoundController with id: nothing not found", play.Output);
			Assert.Contains("[warning] Can not play audio: nothing", play.Output);
		}
	}

	[Fact]
	public void SwitchesCycleAndLanguagesFallBackToTheId()
	{
		using (Play.Title())
		{
			SwitchElement language = TransformUtil.GetComponent<SwitchElement>("OptionLanguageButton");
			// Ids cycle from en to es and back; an unknown id or an empty item list gives null.
			// Translate falls back to the key for an unknown key or language.
			Assert.Equal("es", language.GetNextId("en"));
			Assert.Equal("en", language.GetNextId("es"));
			Assert.Null(language.GetNextId("fr"));
			language.items = new SwitchElement.SpriteItem[0];
			Assert.Null(language.GetNextId("en"));
			Assert.Equal("Jugar", Language.Translate("es", "play"));
			Assert.Equal("nothing", Language.Translate("es", "nothing"));
			Assert.Equal("play", Language.Translate("fr", "play"));
			// An unknown language leaves the label in English rather than showing the key.
			User.instance.ChangeLanguage("fr");
			Assert.Equal("Play", TransformUtil.GetComponent<UILabel>("ButtonPlayLabel").text);
		}
	}

	[Fact]
	public void ShippedBalanceParsesIntoFiveLevels()
	{
		using (Play.Title())
		{
			ConfigManager config = ConfigManager.instance;
			// Balance levels are numbered from 0; level 0 needs 10 bags, the total behind
			// BagsCounter 2/10 in play.
			Assert.Equal(5, config.balances.Count);
			Assert.Equal(4, config.GetBalanceByLevel(4).Level);
			Assert.Equal(10, config.GetBalanceByLevel(0).BagsToWin);
			Assert.Equal(new[] { 300, 850, 1400 }, config.GetScoresArrayByLevel(4));
			Assert.Equal(2f, config.configGame.throwTime);
		}
	}

	[Fact]
	public void ResultStarsFillUpToTheScore()
	{
		using (Play play = Play.Title())
		{
			ResultStarsController stars = TransformUtil.GetComponent<ResultStarsController>("ResultStarsContainer");
			stars.transform.parent.gameObject.SetActive(true);
			bool done = false;
			stars.ResetStars();
			// Score 175 lies between thresholds 100 and 250, so star two fills to (175 - 100) /
			// (250 - 100) = 0.5 and star three stays empty.
			stars.Actualize(User.instance.levels[0], 175, () => done = true);
			play.Run("wait 2");
			Assert.True(done);
			Assert.Equal("starFull", stars.stars[0].icon.sprite2D.name);
			Assert.Equal(0.5f, stars.stars[1].icon.fillAmount, 2);
			Assert.Equal(0f, stars.stars[2].icon.fillAmount);
		}
	}

	[Fact]
	public void ButtonsActOneAtATimeWithTheirSound()
	{
		using (Play play = Play.Title())
		{
			// Two clicks with no wait between them: only the first acts, so the flow stays in
			// About.
			play.Run("click ButtonInfo", "click ButtonHelp", "wait 1");
			Assert.Equal(FlowContext.stateAbout, FrameworkController.instance.flowContext.GetStateIndex());
			play.Click("ButtonAboutBack");
			// An unknown soundId falls back to btn_generic.
			TransformUtil.GetComponent<ButtonController>("ButtonInfo").soundId = "unknown";
			Assert.Contains("sound: btn_generic", play.Run("click ButtonInfo", "wait 0.4", "look"));
		}
	}

	[Fact]
	public void TimeEventsTickThenFireOnceAndMarkersMeasure()
	{
		using (Play play = Play.Title())
		{
			List<float> ticks = new List<float>();
			int fired = 0;
			// Fires once after 0.5 s; the tick callback runs 16 times across the two waits.
			TimeEventManager.instance.Add(0.5f, (o, d) => fired++, (o, d) => ticks.Add(d));
			TimeMarker.SetMarker("test");
			play.Run("wait 0.4");
			Assert.Equal(0, fired);
			play.Run("wait 1");
			Assert.Equal(1, fired);
			Assert.Equal(16, ticks.Count);
			// The marker reads 1.4 s, the sum of the two waits; reading with true is expected to
			// clear it, as the next read with false gives 0.
			Assert.Equal(1.4f, TimeMarker.GetMarker("test", true), 2);
			Assert.Equal(0f, TimeMarker.GetMarker("test", false));
		}
	}
}
