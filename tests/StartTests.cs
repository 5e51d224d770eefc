/*
 * Steps a Play session through timed waits, checking which screen panels show, that the title
 * music plays at full volume, and which analytics events the run logs.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroThenLoadingThenTitleWithMusic()
	{
		using (Play play = new Play())
		{
			Assert.Contains("panels: ScreenIntro", play.Run("wait 0.1", "look"));
			// Waits add up, so this look comes 2.5 seconds in and the next one 3.5 seconds in.
			Assert.Contains("ScreenLoading", play.Run("wait 2.4", "look"));
			string title = play.Run("wait 1", "look");
			Assert.Contains("panels: ScreenMain", title);
			Assert.Contains("MainTitle: Catch the bags!", title);
			Assert.Contains("sound: Music_GameTheme volume 1.00", title);
			Assert.Contains("[analytics] page_view player_id=, location=IntroScreen", play.Output);
			Assert.Contains("[analytics] page_view player_id=, location=LoadingScreen", play.Output);
			// Only the title view expects Metrics.playerId; the intro and loading events expect an
			// empty id.
			Assert.Contains("[analytics] page_view player_id=" + Metrics.playerId + ", location=NUFTitleScreen", play.Output);
			Assert.Contains("[analytics] step_timing player_id=, context=IntroScreen", play.Output);
			Assert.Contains("[analytics] step_timing player_id=, context=LoadingScreen", play.Output);
		}
	}
}
