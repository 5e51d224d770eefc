/*
 * Plays levels through Play and the Player.Steer helper, then checks the screen text, printed
 * analytics and saved prefs. It covers play itself and the result, congratulations and map screens
 * that follow. Tests whose outcome depends on what falls set Random.seed before starting the Play,
 * so the throw sequence repeats from run to run. Steer moves the penguin frame by frame until its
 * condition holds or its seconds run out. The waits after a level ends let the result screen
 * animate before a look.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Playing a level and what follows it: jobs 3 (in play), 7 to 12.</summary>
public class GameplayTests
{
	[Fact]
	public void FirstLevelOfANewPlayerOpensHelpThenPlays()
	{
		using (Play play = Play.Title())
		{
			// A new player's first level opens help over a paused game; closing help starts play
			// and clears newUser.
			string look = play.Click("ButtonPlay", "ButtonEditBack", "IconLevel1");
			Assert.Contains("PopupHelp", look);
			Assert.True(Gameplay.instance.onPause);
			play.Click("ButtonHelpBack");
			Assert.False(Gameplay.instance.onPause);
			Assert.False(User.instance.newUser);
		}
	}

	[Fact]
	public void CatchingAndUnloadingScores()
	{
		Random.seed = 3;
		using (Play play = Play.Level1())
		{
			// Stops as soon as two bags are held, before Steer would unload them itself.
			Player.Steer(play, 30f, 2, () => Gameplay.instance.penguin.GetBagCount() == 2);
			Assert.Contains("sprite PenguinBody: Bag2", play.Run("look"));
			Assert.Contains("particles: Tears", play.Run("look"));
			// Screen x 20 is inside the unload area; the arrow shows while pressed there, and the
			// release that follows unloads both bags.
			string unload = play.Run("press 20 200", "look");
			Assert.Contains("sprite ArrowMarker: arrow", unload);
			unload = play.Run("release", "press 20 200", "release", "look");
			// Score 30 is 10 × 1 for the first bag plus 10 × 2 for the second; the multiplier then
			// stands at 3, and the penguin sits at its left limit of -5.5.
			Assert.Contains("ScoreValue: 30", unload);
			Assert.Contains("BagsCounter: 2/10", unload);
			Assert.Contains("Multiplier3: x3", unload);
			Assert.DoesNotContain("Multiplier1: x1", unload);
			Assert.DoesNotContain("sprite ArrowMarker", unload);
			Assert.DoesNotContain("particles: Tears", unload);
			Assert.Equal(-5.5f, Gameplay.instance.penguin.transform.position.x);
		}
	}

	[Fact]
	public void AHazardCostsALifeAndThePenguinComesBackAfterTheCountdown()
	{
		Random.seed = 3;
		using (Play play = Play.Level1())
		{
			// With hazards true, Steer stands under hazards instead of bags until the penguin
			// dies.
			Player.Steer(play, 60f, 5, () => Gameplay.instance.penguin.died, true);
			string look = play.Run("wait 0.2", "look");
			Assert.Matches("sprite PenguinBody: (Anvil|FlowerPot|Fish)", look);
			Assert.Equal(2, Object.FindObjectsOfType<PenguinLife>().Length);
			Assert.Contains("sound: SFX_MG_2013_BeanCounters_UICountdown321", look);
			// The penguin is still dead 2.7 s after the hit and is back by 3.2 s.
			play.Run("wait 2.5");
			Assert.True(Gameplay.instance.penguin.died);
			play.Run("wait 0.5");
			Assert.False(Gameplay.instance.penguin.died);
		}
	}

	[Fact]
	public void WinningUnlocksTheNextLevelAndFillsStars()
	{
		Random.seed = 3;
		using (Play play = Play.Level1())
		{
			Player.Steer(play, 120f, 5, () => User.instance.currentLevelWon);
			// The unlock is logged as soon as the level is won, while the result buttons stay
			// hidden at alpha 0 until the result screen has animated.
			Assert.Contains("[analytics] game_action player_id=" + Metrics.playerId + ", context=ResultScreen, action=LevelUnlocked", play.Output);
			Assert.Equal(0f, TransformUtil.GetComponent<UIPanel>("ResultButtonPanel").alpha);
			string look = play.Run("wait 4", "look");
			Assert.Contains("image resultWon(Clone): resultWon", look);
			Assert.Contains("image ResultStar1Icon: starFull", look);
			Assert.Contains("buttons: ButtonOk, ResultButtonCancel, ButtonReplay", look);
			Assert.Equal(1f, TransformUtil.GetComponent<UIPanel>("ResultButtonPanel").alpha);
			// Prefs count levels from 0, so level1Locked is the second level, the one behind
			// IconLevel2.
			Assert.Contains("level1Locked\t0", File.ReadAllText(play.prefs));
			string map = play.Run("click ButtonOk", "wait 3", "look");
			Assert.DoesNotContain("image IconLevel2Lock", map);
			Assert.Contains("image IconLevel1: levelWon", map);
		}
	}

	[Fact]
	public void LosingTheLastLifeShowsLostWithoutStars()
	{
		Random.seed = 3;
		using (Play play = Play.Level1())
		{
			Player.Steer(play, 200f, 5, () => Object.FindObjectsOfType<PenguinLife>().Length == 0, true);
			// The wait lets the lost result appear; it has no star container and keeps the cancel
			// button.
			string look = play.Run("wait 6", "look");
			Assert.Contains("image resultLost(Clone): resultLost", look);
			Assert.DoesNotContain("ResultStarsContainer", look);
			Assert.Contains("ResultButtonCancel", look);
			Assert.False(User.instance.currentLevelWon);
		}
	}

	[Fact]
	public void ResultButtonsLeadToMapTitleOrTheSameLevel()
	{
		Random.seed = 3;
		using (Play play = Play.Level1())
		{
			Player.Steer(play, 200f, 5, () => Object.FindObjectsOfType<PenguinLife>().Length == 0, true);
			play.Run("wait 6");
			// Replay restarts the same level with three lives; OK after a loss passes through
			// ScreenInterLoading to the map, and Cancel leads to the title.
			Assert.Contains("ScreenGameplay", play.Click("ButtonReplay"));
			Assert.Equal(3, Object.FindObjectsOfType<PenguinLife>().Length);
			Player.Steer(play, 200f, 5, () => Object.FindObjectsOfType<PenguinLife>().Length == 0, true);
			play.Run("wait 6", "click ButtonOk", "wait 1");
			Assert.Contains("ScreenInterLoading", play.Run("look"));
			Assert.Contains("panels: ScreenMap", play.Run("wait 2", "look"));
			play.Click("IconLevel1");
			Player.Steer(play, 200f, 5, () => Object.FindObjectsOfType<PenguinLife>().Length == 0, true);
			play.Run("wait 6", "click ResultButtonCancel", "wait 1");
			Assert.Contains("panels: ScreenMain", play.Run("wait 2", "look"));
		}
	}

	[Fact]
	public void PauseFreezesTheGameAndQuitCancelsTheLevel()
	{
		Random.seed = 3;
		using (Play play = Play.Level1())
		{
			// After 1.5 s at least one object has been thrown; while paused it must neither move
			// nor be joined by new throws.
			play.Run("wait 1.5", "click ButtonGameplayPause", "wait 1");
			ThrowObject falling = Object.FindObjectOfType<ThrowObject>();
			Vector3 at = falling.transform.position;
			int thrown = Object.FindObjectsOfType<ThrowObject>().Length;
			string look = play.Run("wait 3", "look");
			Assert.Equal(at.x, falling.transform.position.x);
			Assert.Equal(thrown, Object.FindObjectsOfType<ThrowObject>().Length);
			Assert.Contains("PopupPause", look);
			Assert.Contains("sound: Music_GameTheme volume 0.00", play.Click("PauseMusicButton"));
			// Help from the pause popup replaces it, and help's back button brings the pause popup
			// back.
			Assert.Contains("Shadow, ScreenGameplay, PopupHelp", play.Click("ButtonPauseHelp"));
			Assert.Contains("Shadow, ScreenGameplay, PopupPause", play.Click("ButtonHelpBack"));
			play.Click("ButtonPauseBack");
			Assert.False(Gameplay.instance.onPause);
			play.Run("wait 0.5");
			Assert.NotEqual(at.x, falling.transform.position.x);
			look = play.Click("ButtonGameplayPause", "ButtonPauseQuit");
			Assert.Contains("panels: ScreenMain", look);
			Assert.DoesNotContain("SFX_", look);
			// Quitting stops every SFX sound and returns Gameplay's private state to None, read by
			// reflection.
			Assert.Equal(Gameplay.State.None, (Gameplay.State)typeof(Gameplay).GetField("state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Gameplay.instance));
		}
	}

	[Fact]
	public void WinningTheLastLevelWithAllLevelsWonOpensCongratulations()
	{
		// Writes prefs in the key TAB value line form that PlayerPrefs reads. It describes a
		// coloured player who is not new, with levels 0 to 3 scored and unlocked and level 4
		// unlocked, so ButtonPlay goes straight to the map.
		string prefs = Path.GetTempFileName();
		string saved = "penguinColored\t1\nnewUser\t0\n";
		for (int i = 0; i < 4; i++)
			saved += "level" + i + "Score\t1000\nlevel" + i + "Locked\t0\n";
		File.WriteAllText(prefs, saved + "level4Locked\t0\n");
		Random.seed = 5;
		using (Play play = new Play(prefs))
		{
			play.ToTitle();
			play.Click("ButtonPlay", "IconLevel5");
			Player.Steer(play, 300f, 5, () => User.instance.currentLevelWon);
			string look = play.Run("wait 4", "look");
			// After the last level, with all levels won, the result offers no cancel button and OK
			// opens the congratulations screen.
			Assert.DoesNotContain("ResultButtonCancel", look);
			Assert.Contains("panels: ScreenCongratulation", play.Click("ButtonOk"));
			Assert.Contains("[analytics] game_action player_id=" + Metrics.playerId + ", context=CongratulationsScreen, action=GameFinished", play.Output);
			Assert.Contains("panels: ScreenMain", play.Click("ButtonDone"));
		}
	}
}
