/*
 * Static analytics layer: each public method builds a string-keyed dictionary for one event and
 * passes it, under a category such as game_action, navigation_action, page_view, player_info,
 * step_timing or timing, to the shared DMOAnalytics logger. While started is false, each call
 * still builds its dictionary and then drops it. playerId and type are shared values copied into
 * each event, so changing them affects all later events.
 */
using Disney.DMOAnalytics;
using System.Collections.Generic;
using UnityEngine;

public static class Metrics {

	//////////////////////////////
	//	Variables
	////	MetricsControl
	public static bool started = false;
	/// <summary>
	/// This flag is private and is not changed in the shown code, so DebugLog prints nothing.
	/// </summary>
	private static bool isDebug = false;

	//////////////////////////////
	//	Game Event Variables
	////	Players Info
	public static string playerId = "";
	////	Penguin
	public static string type = "africa";

	//////////////////////////////
	//	Methods
	public static void Start() {
		// FindObjectOfType only sees objects that exist when it is called, so the autolog
		// component must already be in the scene; if none is found, started keeps its previous
		// value.
		if (GameObject.FindObjectOfType<DMOAnalyticsAutoLog>() != null)
		{
			started = true;
		}
	}

	//////////////////////////////
	////	Game Events
	////	Earned_Stars
	public static void StarsEarned(string context, int starsCount, int level) {
			// Every game_action event sends the same seven keys. Here player_count carries the
			// stars earned, so StarsEarned("Result", 3, 2) with the default type sends
			// player_count 3, level 2 and message "type=africa".
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "StarsEarned");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", "type=" + type);
			analyticsParams.Add("player_count", starsCount);
			analyticsParams.Add("level", level);
	
			// DebugLog runs whether or not the event is sent.
			DebugLog("StarsEarned: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	EditPenguin
	public static void EditPenguin(string context, Color newColor, int maxLevelUnlocked) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "ChangeColor");
			analyticsParams.Add("type", type);
			// The color is concatenated through Color's ToString, so the message is its RGBA text
			// followed by "&type=" and the type; player_count is fixed at 0.
			analyticsParams.Add("message", newColor +"&type="+ type);
			analyticsParams.Add("player_count", 0);
			analyticsParams.Add("level", maxLevelUnlocked);
			
			DebugLog("EditPenguin: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	LevelFinished
	public static void LevelFinished(string context, string wonOrLose, int score, int level) {
			// player_count carries the score, and the message embeds the result text, e.g.
			// wonOrLose "won" gives "Result=won&type=africa".
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "LevelFinished");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", "Result=" + wonOrLose + "&type=" + type);
			analyticsParams.Add("player_count", score);
			analyticsParams.Add("level", level);
			
			DebugLog("LevelFinished: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	LevelReplay
	public static void LevelReplay(string context, int level) {
			// The level appears twice, in the message and as the level key, e.g. level 3 gives
			// "Level=3&type=africa".
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "LevelReplay");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", "Level=" + level + "&type=" + type);
			analyticsParams.Add("player_count", 0);
			analyticsParams.Add("level", level);
	
			DebugLog("LevelReplay: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	LevelQuit
	public static void LevelQuit(string context, int level) {
			// Same layout as LevelReplay; only the action name differs.
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "LevelQuit");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", "Level=" + level + "&type=" + type);
			analyticsParams.Add("player_count", 0);
			analyticsParams.Add("level", level);

			DebugLog("LevelQuit: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	GameFinished
	public static void GameFinished(string context, int[] starsPerLevel, int level) {
			// Exactly the first five entries are read: an array shorter than five throws
			// IndexOutOfRangeException, and entries after the fifth are left out. For {3,2,1,0,0}
			// with type africa, the message is "Stars[]=[3,2,1,0,0]&type=africa".
			string starsMessage = "Stars[]=[" + starsPerLevel[0] + "," + starsPerLevel[1] + "," + 
									starsPerLevel[2] + "," + starsPerLevel[3] + "," + starsPerLevel[4] +
									"]&type="+type;

			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "GameFinished");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", starsMessage);
			analyticsParams.Add("player_count", 0);
			analyticsParams.Add("level", level);

			DebugLog("GameFinished: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	GameComplete
	public static void GameComplete(string context, int level) {
			// Unlike the level events, the message carries only the type, and the level is sent
			// solely as its own key.
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "GameComplete");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", "type=" + type);
			analyticsParams.Add("player_count", 0);
			analyticsParams.Add("level", level);

			DebugLog("GameComplete: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	LevelComplete
	public static void LevelComplete(string context, int level) {
			// Same layout as LevelReplay and LevelQuit, with action LevelComplete.
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "LevelComplete");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", "Level=" + level + "&type=" + type);
			analyticsParams.Add("player_count", 0);
			analyticsParams.Add("level", level);

			DebugLog("LevelComplete: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	LevelUnlocked
	public static void LevelUnlocked(string context, int level, int stars) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "LevelUnlocked");
			analyticsParams.Add("type", type);
			// This message joins level and stars with ", " before the type suffix, e.g. "Level=4,
			// Stars=9&type=africa"; the stars value is sent only inside the message.
			analyticsParams.Add("message", "Level=" + level + ", Stars="+ stars +"&type=" + type);
			analyticsParams.Add("player_count", 0);
			analyticsParams.Add("level", level);

			DebugLog("LevelUnlocked: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	////	LanguageChanged
	public static void LanguageChanged(string context, string language) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("context", context);
			analyticsParams.Add("action", "LanguageChanged");
			analyticsParams.Add("type", type);
			analyticsParams.Add("message", "Language=" + language + "&type=" + type);
			analyticsParams.Add("player_count", 0);
			// A language change is not tied to a level, so level is sent as 0.
			analyticsParams.Add("level", 0);

			DebugLog("LanguageChanged: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("game_action", analyticsParams);
			}
	}
	
	//////////////////////////////
	////	Navigation Events
	////	HelpButtonPressed_TitleScreen
	public static void HelpButtonPressed_TitleScreen() {
			// Navigation events use their own key set (button, from and to locations, target URL)
			// instead of the game_action keys; here to_location and target_url are empty.
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("button_pressed", "Help");
			analyticsParams.Add("from_location", "TitleScreen");
			analyticsParams.Add("to_location", "");
			analyticsParams.Add("target_url", "");

			DebugLog("HelpButtonPressed_TitleScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("navigation_action", analyticsParams);
			}
	}
	////	HelpButtonPressed_InGamePauseScreen
	public static void HelpButtonPressed_InGamePauseScreen() {
			// Differs from the title-screen help event only in from_location.
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("button_pressed", "Help");
			analyticsParams.Add("from_location", "In-gamePauseScreen");
			analyticsParams.Add("to_location", "");
			analyticsParams.Add("target_url", "");

			DebugLog("HelpButtonPressed_InGamePauseScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("navigation_action", analyticsParams);
			}
	}
	////	CongratulationsLinkPressed
	public static void CongratulationsLinkPressed(string congratulations_url) {
			// The caller's URL is passed through unchanged as target_url; of the three navigation
			// events, this is the only one that fills it.
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("button_pressed", "congratulations_link");
			analyticsParams.Add("from_location", "CongratulationsScreen");
			analyticsParams.Add("to_location", "");
			analyticsParams.Add("target_url", congratulations_url);

			DebugLog("CongratulationsLinkPressed: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("navigation_action", analyticsParams);
			}
	}

	//////////////////////////////
	////	Page Views
	////	SP_IntroScreen
	public static void PageView_IntroScreen() {
			// Page views send a location, an empty page_url and a message holding the type.
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("location", "IntroScreen");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_IntroScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}
	////	SP_LoadingScreen
	public static void PageView_LoadingScreen() {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("location", "LoadingScreen");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_LoadingScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}
	////	TitleScreen
	public static void PageView_TitleScreen(bool isNuf) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			// For new users, "NUF" is prepended to the location, so isNuf true gives
			// "NUFTitleScreen" and false gives "TitleScreen".
			analyticsParams.Add("location", (isNuf ? "NUF" : "") + "TitleScreen");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_TitleScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}
	
	////	EditPenguin
	public static void PageView_EditPenguin(bool isNuf) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			// The location reported for the edit screen is "CreatePenguin", with the same new-user
			// prefix rule.
			analyticsParams.Add("location", (isNuf ? "NUF" : "") + "CreatePenguin");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_EditPenguin: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}

	////	MapScreen
	public static void PageView_MapScreen(bool isNuf) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("location", (isNuf ? "NUF" : "") + "MapScreen");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_MapScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}

	////	HelpScreen
	public static void PageView_HelpScreen(bool isNuf) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("location", (isNuf ? "NUF" : "") + "HelpScreen");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_HelpScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}

	////	LevelPlayed
	public static void PageView_LevelPlayed(bool isNuf) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			// Unlike the other page views, this location names an event ("LevelPlayed") rather
			// than a screen.
			analyticsParams.Add("location", (isNuf ? "NUF" : "") + "LevelPlayed");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_LevelPlayed: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}

	////	ResultScreen
	public static void PageView_ResultScreen(bool isNuf) {
			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("location", (isNuf ? "NUF" : "") + "ResultScreen");
			analyticsParams.Add("page_url", "");
			analyticsParams.Add("message", "type=" + type);

			DebugLog("PageView_ResultScreen: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("page_view", analyticsParams);
			}
	}

	//////////////////////////////
	////	Player Information
	public static void PlayerStart(int maxLevelUnlocked, int[] starsPerLevel) {
			// Like GameFinished, this needs at least five entries, but the star list ends at "]"
			// with no "&type=" suffix; type is sent as its own key instead.
			string starsMessage = "Stars[]=[" + starsPerLevel[0] + "," + starsPerLevel[1] + "," + 
									starsPerLevel[2] + "," + starsPerLevel[3] + "," + starsPerLevel[4] +
									"]";

			Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
			analyticsParams.Add("player_id", playerId);
			analyticsParams.Add("player_name", "");
			analyticsParams.Add("user_id", "");
			analyticsParams.Add("user_id_domain", "");
			// level carries the highest unlocked level and score carries the star-list string;
			// name, user id and currency keys are sent empty.
			analyticsParams.Add("level", maxLevelUnlocked);
			analyticsParams.Add("soft_currency", "");
			analyticsParams.Add("hard_currency", "");
			analyticsParams.Add("score", starsMessage);
			analyticsParams.Add("type", type);

			DebugLog("PlayerStart: ");
			if (started)
			{
					DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("player_info", analyticsParams);
			}
	}
	
	//////////////////////////////
	////	Timing Metrics
	////	Time - Step Timing
	public static void StepTiming(string context, float elapsedTime) {
		Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
		analyticsParams.Add("player_id", playerId);
		analyticsParams.Add("context", context);
		analyticsParams.Add("location", "");
		// elapsed_time is sent as text built by string concatenation, not as a number, e.g. 12.5f
		// becomes "12.5".
		analyticsParams.Add("elapsed_time", "" + elapsedTime);
		analyticsParams.Add("path_name", "");
		analyticsParams.Add("result", "");

		DebugLog("StepTiming: ");
		if (started)
		{
			DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("step_timing", analyticsParams);
		}
	}
	////	SessionTiming
	public static void SessionTiming(float elapsedTime) {
		// Session and action-game timings share the "timing" category and differ only in the
		// location value.
		Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
		analyticsParams.Add("player_id", playerId);
		analyticsParams.Add("location", "session");
		analyticsParams.Add("elapsed_time", "" + elapsedTime);

		DebugLog("SessionTiming: ");
		if (started)
		{
				DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("timing", analyticsParams);
		}
	}
	////	ActionGameTiming
	public static void ActionGameTiming(float elapsedTime) {
		Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
		analyticsParams.Add("player_id", playerId);
		analyticsParams.Add("location", "action_game");
		analyticsParams.Add("elapsed_time", "" + elapsedTime);
		
		DebugLog("ActionGameTiming: ");
		if (started)
		{
			DMOAnalytics.SharedAnalytics.LogAnalyticsEventWithContext("timing", analyticsParams);
		}
	}
	
	//////////////////////////////
	////	Debug
	public static void DebugLog(string str) {
		if(!isDebug)
			return;
		Debug.Log(str);
	}
}
