/*
 * Walks the menu screens around a level through Play. It clicks buttons by name and checks the
 * text of TextRenderer.Look, the captured console output and the saved prefs file. Each Play
 * writes prefs to a fresh temporary file, so tests share no saved progress unless one reopens the
 * same file. An assertion on "panels: X\n" holds only when X is the sole visible panel, since Look
 * ends the panel list with a line break. Analytics checks search Play.Output, which is everything
 * printed since the Play started.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The screens around the game: jobs 2 to 6 and 13 to 17.</summary>
public class FlowTests
{
	[Fact]
	public void AboutOpensAndGoesBackByButtonOrEscape()
	{
		using (Play play = Play.Title())
		{
			Assert.Contains("AboutText: A small arcade game.", play.Click("ButtonInfo"));
			Assert.Contains("panels: ScreenMain\n", play.Click("ButtonAboutBack"));
			play.Click("ButtonInfo");
			// Escape lasts a single frame, so the wait gives the screen change time to finish
			// before the look.
			Assert.Contains("panels: ScreenMain\n", play.Run("key Escape", "wait 1", "look"));
		}
	}

	[Fact]
	public void HelpFromTitleReturnsToTitle()
	{
		using (Play play = Play.Title())
		{
			Assert.Contains("PopupHelp", play.Click("ButtonHelp"));
			Assert.Contains("panels: ScreenMain\n", play.Click("ButtonHelpBack"));
			// Analytics lines carry Metrics.playerId, which Play clears and the program sets again
			// while loading, so it is read here, after the title is reached.
			Assert.Contains("[analytics] navigation_action player_id=" + Metrics.playerId + ", button_pressed=Help, from_location=TitleScreen", play.Output);
			Assert.Contains("[analytics] page_view player_id=" + Metrics.playerId + ", location=NUFHelpScreen", play.Output);
		}
	}

	[Fact]
	public void OptionsSwitchVolumesAndLanguageAndSaveOnClose()
	{
		using (Play play = Play.Title())
		{
			// Music and sound go off and the language goes from en to es; the look after the last
			// click shows all three changes.
			play.Click("ButtonOptions", "OptionMusicButton", "OptionSoundButton");
			string look = play.Click("OptionLanguageButton");
			Assert.Contains("sound: Music_GameTheme volume 0.00", look);
			Assert.Contains("image OptionMusicButton: OptionMusicButtonOff", look);
			Assert.Contains("MainTitle: ¡Atrapa las bolsas!", look);
			Assert.Contains("image Logo: logo_es", look);
			Assert.Contains("[analytics] game_action player_id=" + Metrics.playerId + ", context=OptionsScreen, action=LanguageChanged, type=africa, message=Language=en", play.Output);
			// Options are only written to prefs when the screen closes, so the file still lacks
			// the language here.
			Assert.DoesNotContain("language\tes", File.ReadAllText(play.prefs));
			play.Click("ButtonOptionsBack");
			Assert.Contains("language\tes", File.ReadAllText(play.prefs));
			Assert.Contains("music\t0", File.ReadAllText(play.prefs));
			Assert.Contains("sound\t0", File.ReadAllText(play.prefs));
			play.Click("ButtonOptions", "OptionMusicButton", "OptionSoundButton");
			// Switching everything back; the look comes 0.4 s after the click instead of Click's
			// full second, so the toggle sound is expected to still be playing.
			look = play.Run("click OptionLanguageButton", "wait 0.4", "look");
			Assert.Contains("sound: Music_GameTheme volume 1.00", look);
			Assert.Contains("sound: btn_toggle volume 0.75", look);
			Assert.Contains("MainTitle: Catch the bags!", look);
		}
	}

	[Fact]
	public void EditTintsThePenguinAndGoesToMapForANewPlayerOrBackToTitle()
	{
		using (Play play = Play.Title())
		{
			// Color_red sets the preview tint; the other swatches keep their own colours, as the
			// green one shows.
			string look = play.Click("ButtonPlay", "Color_red");
			Assert.Contains("EditStarAmountLabel: 0", look);
			Assert.Contains("image EditPenguin: penguin tinted RGBA(0.800, 0.100, 0.100, 1.000)", look);
			Assert.Contains("image Color_green: swatch tinted RGBA(0.100, 0.600, 0.200, 1.000)", look);
			// For this new player the edit screen's back button leads on to the map and saves the
			// colour id.
			Assert.Contains("panels: ScreenMap", play.Click("ButtonEditBack"));
			Assert.Contains("penguinColor\tred", File.ReadAllText(play.prefs));
			Assert.Contains("[analytics] game_action player_id=" + Metrics.playerId + ", context=EditScreen, action=ChangeColor, type=africa, message=RGBA(0.800, 0.100, 0.100, 1.000)&type=africa, player_count=0, level=1", play.Output);
			// Reopened from ButtonCreate on the title, the same back button returns to the title
			// instead.
			play.Click("ButtonMapBack", "ButtonCreate");
			Assert.Contains("panels: ScreenMain", play.Click("ButtonEditBack"));
			// With a colour saved, ButtonPlay skips the edit screen, so IconLevel1 is the next
			// click; the tint reaches the penguin and all three life sprites.
			look = play.Click("ButtonPlay", "IconLevel1", "ButtonHelpBack");
			Assert.Matches("sprite PenguinTint: Bag0Tint at .* tinted RGBA\\(0.800, 0.100, 0.100, 1.000\\)", look);
			Assert.Equal(3, Regex.Matches(look, "sprite Life.* tinted RGBA\\(0.800, 0.100, 0.100, 1.000\\)").Count);
		}
	}

	[Fact]
	public void MapStartsUnlockedLevelsOnlyAndGoesBack()
	{
		using (Play play = Play.Title())
		{
			string map = play.Click("ButtonPlay", "ButtonEditBack");
			Assert.Contains("image IconLevel1: levelActive", map);
			Assert.DoesNotContain("image IconLevel1Lock", map);
			Assert.Contains("image IconLevel2Lock: lock", map);
			// A locked level plays the close sound and logs instead of starting, and the map stays
			// open.
			Assert.Contains("sound: btn_close", play.Run("click IconLevel2", "wait 0.4", "look"));
			Assert.Contains("[log] level locked", play.Output);
			Assert.Contains("panels: ScreenMap", play.Run("wait 1", "look"));
			Assert.Contains("panels: ScreenMain", play.Click("ButtonMapBack"));
			play.Click("ButtonPlay");
			Assert.Contains("panels: ScreenMain", play.Run("key Escape", "wait 1", "look"));
			Assert.Contains("sound: btn_play", play.Run("click ButtonPlay", "wait 1", "click IconLevel1", "wait 0.4", "look"));
			Assert.Contains("ScreenGameplay", play.Run("wait 1", "look"));
		}
	}

	[Fact]
	public void ProgressSurvivesARestartAndRResetsIt()
	{
		string prefs, id;
		using (Play play = new Play())
		{
			prefs = play.prefs;
			play.ToTitle();
			id = Metrics.playerId;
			Assert.NotEqual("", id);
			// Changes the colour, enters and quits level 1, turns music off, switches to Spanish
			// and closes options so they are saved.
			play.Click("ButtonPlay", "Color_green", "ButtonEditBack", "IconLevel1", "ButtonHelpBack", "ButtonGameplayPause", "ButtonPauseQuit", "ButtonOptions", "OptionMusicButton", "OptionLanguageButton", "ButtonOptionsBack", "ButtonHelp");
			play.Run("quit");
		}
		// A second run on the same prefs file must bring back the player id, language, music
		// volume and colour.
		using (Play play = new Play(prefs))
		{
			string title = play.ToTitle() + play.Run("look");
			Assert.Contains("[analytics] player_info player_id=" + id + ", player_name=, user_id=, user_id_domain=, level=1, soft_currency=, hard_currency=, score=Stars[]=[0,0,0,0,0]", title);
			Assert.Contains("[analytics] page_view player_id=" + id + ", location=TitleScreen", title);
			Assert.Contains("MainTitle: ¡Atrapa las bolsas!", title);
			Assert.Contains("sound: Music_GameTheme volume 0.00", title);
			Assert.True(User.instance.penguinColored);
			Assert.Equal("green", User.instance.penguinColorId);
			Assert.Contains("panels: ScreenMap", play.Click("ButtonPlay"));
			// R resets progress only while debugBuild is true: with it false the language stays
			// es.
			FrameworkController.instance.debugBuild = false;
			play.Run("key R", "wait 1");
			Assert.Equal("es", User.instance.language);
			FrameworkController.instance.debugBuild = true;
			play.Run("key R", "wait 1");
			Assert.Equal("en", User.instance.language);
			Assert.True(User.instance.newUser);
			Assert.Contains("penguinColored\t0", File.ReadAllText(prefs));
		}
	}

	[Fact]
	public void KeysOneAndTwoSwitchLanguage()
	{
		using (Play play = Play.Title())
		{
			// No wait is needed: the labels change within the frame that the key command runs.
			Assert.Contains("ButtonPlayLabel: Jugar", play.Run("key Alpha2", "look"));
			Assert.Contains("ButtonPlayLabel: Play", play.Run("key Alpha1", "look"));
		}
	}

	[Fact]
	public void ExitQuitsOneSecondLaterWithTheSessionTime()
	{
		using (Play play = Play.Title())
		{
			// The quit is delayed: still running 0.5 s after the click, stopped a second later,
			// with a session timing event printed.
			play.Run("click ButtonExit", "wait 0.5");
			Assert.True(Engine.running);
			play.Run("wait 1");
			Assert.False(Engine.running);
			Assert.Contains("[analytics] timing player_id=" + Metrics.playerId + ", location=session, elapsed_time=", play.Output);
		}
	}

	[Fact]
	public void EveryPressPlaysItsGroupSound()
	{
		using (Play play = Play.Title())
		{
			// Each sound is read 0.4 s after its click; the second before each click lets the last
			// screen change end, since a click made too soon after another is ignored.
			Assert.Contains("sound: btn_generic volume 0.75", play.Run("click ButtonInfo", "wait 0.4", "look"));
			Assert.Contains("sound: btn_close volume 0.75", play.Run("wait 1", "click ButtonAboutBack", "wait 0.4", "look"));
			Assert.Contains("sound: btn_play volume 0.75", play.Run("wait 1", "click ButtonPlay", "wait 0.4", "look"));
			Assert.Contains("sound: penguin_color volume 0.75", play.Run("wait 1", "click Color_pink", "wait 0.4", "look"));
			Assert.Contains("sound: btn_toggle volume 0.75", play.Run("wait 1", "click ButtonEditBack", "wait 1", "click ButtonMapBack", "wait 1", "click ButtonOptions", "wait 1", "click OptionLanguageButton", "wait 0.4", "look"));
		}
	}
}
