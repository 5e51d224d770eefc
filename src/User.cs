using UnityEngine;
using System.Collections.Generic;

public class User : MonoBehaviour
{
	/// <summary>
    /// Instance for easy access of UserInfo
    /// </summary>
    public static User instance;

    /// <summary>
    /// Debug shit
    /// </summary>
    public bool debug = false;

#region EditorParams
    /// <summary>
    /// This is the GameObject responsible for game logic in the vanilla space
    /// </summary>
    public string gameId;

    /// <summary>
    /// Levels state
    /// </summary>
    public Level[]  levels = new Level[5];
#endregion

#region Params
	// I don't know if it's gonna be used or not
    public enum GameState
    {
        Waiting,
        Active,
        Paused
    }

    /// <summary>
    /// Users color
    /// </summary>
    [HideInInspector]
    public Color    penguinColor = Color.white;

    /// <summary>
    /// Current level index
    /// </summary>
    [HideInInspector]
    public int      currentLevelIndex;

    /// <summary>
    /// Current user language
    /// </summary>
    [HideInInspector]
    public string   language = "en";

    /// <summary>
    /// Current user's score in current map
    /// </summary>
    [HideInInspector]
    public int      currentScore;

    /// <summary>
    /// If the last played level was won
    /// </summary>
    [HideInInspector]
    public bool     currentLevelWon;

    /// <summary>
    /// If the user can reproduce music
    /// </summary>
    [HideInInspector]
    public bool     musicOn     = true;

    /// <summary>
    /// If the user can reproduce sound
    /// </summary>
    [HideInInspector]
    public bool     soundOn     = true;

    /// <summary>
    /// RGB or Hexadecimal of current user's color
    /// </summary>
    [HideInInspector]
    public string   penguinColorId  = "navy";

    /// <summary>
    /// If the user completed his color to be selected
    /// </summary>
    [HideInInspector]
    public bool     penguinColored = false;

    /// <summary>
    /// Was the congratulationsAll showed before?
    /// </summary>
    [HideInInspector]
    public bool     allLevelsCongratsDone;

    /// <summary>
    /// Was this the first time user acceses?
    /// </summary>
    [HideInInspector]
    public bool newUser = true;
    FlowStateGameplay   gameplay;

    /// <summary>
    /// GameObject to order the GO game
    /// </summary>
    GameObject          gameGO;

    /// <summary>
    /// Index to generate levels from scores
    /// </summary>
    int                 levelIndex;
#endregion
    
    void Awake()
    {
        instance = this;

        // Replaces whatever Level entries the Inspector held. Each entry is bound to "IconLevel" +
        // (index + 1), so index 0 uses "IconLevel1".
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = new Level();
            levels[i].locked = true;
            levels[i].level = TransformUtil.GetComponent<LevelController>("IconLevel" + (i + 1));
            // highScore starts true so the first UpdateLevel draws stars for every level.
            levels[i].highScore = true;
        }
        
        ColorSet.GetInstance();

        gameplay = TransformUtil.GetComponent<FlowStateGameplay>("StateGameplay");
        gameGO = GameObject.FindGameObjectWithTag("Game");
    }

    // ----------------------------------------

    /// <summary>
    /// Gets the last level unlocked
    /// </summary>
    public int GetLastLevelUnlocked()
    {
        // Returns the number of the last unlocked level counted from 1, as analytics counts levels:
        // the index of the first locked level, or the count of levels when none is locked.
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].locked)
                return i;
        }

        return levels.Length;
    }

    /// <summary>
    /// Gets the total stars count.
    /// </summary>
    /// <returns>The total stars count.</returns>
    public int GetTotalStarsCount()
    {
        int result = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            result += levels[i].stars;
        }
        return result;
    }

    /// <summary>
    /// Gets the stars per level.
    /// </summary>
    /// <returns>The stars per level.</returns>
    public int[] GetStarsPerLevel()
    {
        int[] result = new int[levels.Length];

        for (int i = 0; i < levels.Length; i++)
        {
            result[i] = levels[i].stars;
        }
        return result;
    }

    /// <summary>
    /// Achieveds all stars on each level
    /// </summary>
    /// <returns><c>true</c>, if all stars was achieved, <c>false</c> otherwise.</returns>
    public bool AchievedAllStars()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            // Three stars counts as full for a level.
            if (levels[i].stars < 3)
                return false;
        }

        return true;
    }

    public bool AchievedAllStarsInLevel()
    {
        // currentLevelIndex is not range-checked here.
        if (levels[currentLevelIndex].stars < 3)
            return false;
        return true;
    }

    /// <summary>
    /// Determines if it's the last level
    /// </summary>
    /// <returns><c>true</c> if this instance is last level; otherwise, <c>false</c>.</returns>
    public bool IsLastLevel()
    {
        // With 5 levels, index 4 is the last.
        return currentLevelIndex == levels.Length -1;
    }

    /// <summary>
    /// Gets the level information
    /// </summary>
    public Level GetLevel(int areaIndex)
    {
        // An out-of-range index gives null instead of throwing.
        if (areaIndex < 0 || areaIndex >= levels.Length)
            return null;

        return levels[areaIndex];
    }

    /// <summary>
    /// Unloocks the level information
    /// </summary>
    public bool UnlockLevel(int areaIndex)
    {
        if (areaIndex < 0 || areaIndex >= levels.Length)
            return false;

        // Returns true only when this call actually unlocked the level.
        if (levels[areaIndex].locked)
        {
            levels[areaIndex].locked = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Set the current map's score
    /// </summary>
    void SetScore(int score)
    {
        currentScore = score;

        // scores[0] is the winning threshold. At least one score must have been added through
        // OnAddLevelScores.
        if (score >= levels[currentLevelIndex].scores[0])
        {
            currentLevelWon = true;
        }
        else
        {
            currentLevelWon = false;
        }

        // Only a strictly higher score replaces the best. An equal or lower score leaves the
        // stored score and stars as they are.
        if (score > levels[currentLevelIndex].score)
        {
            levels[currentLevelIndex].score = score;
            levels[currentLevelIndex].highScore = true;
            levels[currentLevelIndex].UpdateStars();
        }
    }

	/// <summary>
    /// Updates the level UI
    /// </summary>
    public void UpdateLevel()
    {
        // Icons are refreshed for every level. Stars are reset and redrawn only for levels flagged
        // highScore. The flag is cleared so the next call skips them.
        for (int i = 0; i < levels.Length; i++)
        {
            Level data = levels[i];
            data.level.UpdateIcons(data);

            if (data.highScore)
            {
                data.highScore = false;
                data.UpdateStars();
                data.level.ResetStars();

                data.level.UpdateStars(data);
            }
        }
    }

    public bool HasWonAllLevels()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            // A level counts as won with at least one star.
            if (levels[i].stars < 1)
                return false;
        }

        return true;
    }

    void Update()
    {
            if (FrameworkController.instance.debugBuild && Input.GetKeyDown(KeyCode.R))
                ResetData();
    }

    /// <summary>
    /// Sets the penguin color
    /// </summary>
    /// <param name="color">Color to set</param>
    public void SetPenguinColor(Color color)
    {
        penguinColor = color;
        // gameGO is the object tagged "Game" found in Awake.
        gameGO.SendMessage("OnGamePenguinColorChange", color);
    }

    /// <summary>
    /// Changes the language
    /// </summary>
    /// <param name="language">New language</param>
    public void ChangeLanguage(string language)
    {
        this.language = language;
        // Language.ChangeLanguage ignores an unknown id, but the id is still stored here and sent
        // to gameGO.
        Language.ChangeLanguage(language);

        SendMessageLanguage();
    }

    /// <summary>
    /// Sends the message with user set
    /// </summary>
    public void SendMessageLanguage()
    {
        gameGO.SendMessage("OnGameChangeLanguage", language);
    }

    /// <summary>
    /// Sends the message with user set
    /// </summary>
    public void SendMessagePause(bool value)
    {
        gameGO.SendMessage("OnGamePause", value);
    }

    /// <summary>
    /// Sends the message with a level to start
    /// </summary>
    public void SendMessageStartLevel()
    {
        gameGO.SendMessage("OnGameStart", currentLevelIndex);
    }

    /// <summary>
    /// Sends the message with a level to start
    /// </summary>
    public void SendMessageRestartLevel()
    {
        gameGO.SendMessage("OnGameRestart", currentLevelIndex);
    }
    
    /// <summary>
    /// Sends the message to cancel a level
    /// </summary>
    public void SendMessageCancelLevel()
    {
        gameGO.SendMessage("OnGameCancel");
    }

    /// <summary>
    /// Called when the level was finished with a score
    /// </summary>
    /// <param name="score">level score</param>
    public void OnLevelFinished(int score)
    {
        Metrics.PageView_LevelPlayed(newUser);
        // The score is applied before the result state begins, so currentScore, currentLevelWon
        // and stars are already set.
        SetScore(score);
        gameplay.SetState(FlowContext.stateResult);
    }

    /// <summary>
    /// Sets the stars at the end of the level match
    /// </summary>
    public void OnAddLevelScores(int[] scores)
    {
        // Calls 1 to 5 fill levels 0 to 4. The index wraps before the null check, so a sixth call
        // writes to level 0 again.
        if (levelIndex >= levels.Length)
            levelIndex = 0;

        if (scores == null)
            return;
        
        for (int i = 0; i < scores.Length; i++)
        {
            // Scores are appended. A second call for the same level adds more thresholds instead
            // of replacing them.
            levels[levelIndex].AddScore(scores[i]);
        }

        levelIndex++;
    }

    /// <summary>
    /// Called when game flow starts
    /// </summary>
    public void OnFlowStart()
    {
        FrameworkController.instance.StartFlow();
    }

    /// <summary>
    /// Level controller class
    /// </summary>
    public class Level
    {
        /// <summary>
        /// Stars in the level
        /// </summary>
        public int      stars;

        /// <summary>
        /// Highscore in the level
        /// </summary>
        public int      score;

        /// <summary>
        /// Reference to visual element for update
        /// </summary>
        public LevelController  level;

        /// <summary>
        /// Let's update star display beacause userScore > this.score
        /// </summary>
        public bool     highScore;

        /// <summary>
        /// The level locked?
        /// </summary>
        public bool     locked = true;

        /// <summary>
        /// Scores for starwork in this level
        /// </summary>
        public List<int> scores = new List<int>();

        /// <summary>
        /// updates this.stars due to this.score
        /// </summary>
        public void UpdateStars()
        {
            // Stars is the number of thresholds reached before the first one missed. With scores
            // {100, 200, 300}, a score of 250 gives 2 and a score of 300 gives 3.
            for (int i = 0; i < scores.Count; i++ )
            {
                if (score < scores[i])
                {
                    stars = i;
                    return;
                }
            }

            // Every threshold was reached. With an empty list this gives 0.
            stars = scores.Count;
        }

        /// <summary>
        /// Adds a new score gotten as user's highscore in a particular level
        /// </summary>
        public void  AddScore(int score)
        {
            scores.Add(score);
        }
    }

    void OnApplicationQuit()
    {
        Metrics.SessionTiming(Time.time);
    }

#region User data persistance
    /// <summary>
    /// Loads user data from iPhone/Android
    /// </summary>
    public void LoadData()
    {
        // Load language
        language = Saver.GetString("language", "en");
        // This also sends OnGameChangeLanguage to gameGO.
        ChangeLanguage(language);

        musicOn = Saver.GetBool("music", true);
        soundOn = Saver.GetBool("sound", true);

        penguinColorId = Saver.GetString("penguinColor", "navy");
        penguinColored = Saver.GetBool("penguinColored", false);
        SetPenguinColor(ColorSet.instance.Get(penguinColorId));

        allLevelsCongratsDone = Saver.GetBool("congratulationDone", false);

        newUser = Saver.GetBool("newUser", true);

        Metrics.playerId = Saver.GetString("playerId", GetNewPlayerId());
        Debug.Log("playerId: " + Metrics.playerId);

        for (int i = 0; i < levels.Length; i++)
        {
            // Keys are numbered from 0 ("level0Score"), while icon names start at 1.
            levels[i].score     = Saver.GetInt("level" + i + "Score", 0);
            levels[i].locked    = Saver.GetBool("level" + i + "Locked", true);
        }

        // Level 0 is unlocked after every load, including a fresh save.
        UnlockLevel(0);

        // Stars are not saved. They are recomputed from the saved score and the current
        // thresholds, so thresholds must already be added.
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].UpdateStars();
        }

        UpdateLevel();
        // Game and framework sounds both follow soundOn. Framework sounds play at 0.75 when on.
        SoundManager.instance.SetVolume("music", instance.musicOn? 1f: 0f);
        SoundManager.instance.SetVolume("game", instance.soundOn ? 1f : 0f);
        SoundManager.instance.SetVolume("framework", instance.soundOn ? 0.75f : 0f);

        if (debug)
            Debug.Log("loaded");
    }

    /// <summary>
    /// Saves current user data
    /// </summary>
    public void SaveData()
    {
        Saver.SetString("language", language);
        Saver.SetBool("music", musicOn);
        Saver.SetBool("sound", soundOn);

        Saver.SetString("penguinColor", penguinColorId);
        Saver.SetBool("penguinColored", penguinColored);

        Saver.SetBool("congratulationDone", allLevelsCongratsDone);
        Saver.SetBool("newUser", newUser);
        Saver.SetString("playerId", Metrics.playerId);

        for (int i = 0; i < levels.Length; i++)
        {
            Saver.SetInt("level" + i + "Score", levels[i].score);
            Saver.SetBool("level" + i + "Locked", levels[i].locked);
        }

        Saver.Save();

        if (debug)
            Debug.Log("saved");
    }

    /// <summary>
    /// Sets the values to begin, reset the iPhone/Android user data
    /// </summary>
    public void ResetData()
    {
        // The saved data is cleared first. Defaults are then written and loaded back, so the UI
        // and volumes go through the same path as a normal load.
        Saver.RemoveAll();

        language = "en";
        ChangeLanguage(language);

        musicOn = true;
        soundOn = true;

        penguinColorId = "navy";
        penguinColored = false;
        SetPenguinColor(ColorSet.instance.Get(penguinColorId));

        allLevelsCongratsDone = false;

        newUser = true;

        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].score = 0;
            levels[i].locked = true;
            levels[i].highScore = true;
        }
        
        SaveData();

        // LoadData reapplies language, color, the unlock of level 0, stars and sound volumes.
        LoadData();

        if (debug)
            Debug.Log("Reseted");
    }

    /// <summary>
    /// Creates a new player id from the current time and a random suffix
    /// </summary>
    /// <returns></returns>
    public static string GetNewPlayerId()
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);

        System.TimeSpan ts = System.DateTime.UtcNow - epoch;
        // Whole milliseconds since the Unix epoch in UTC.
        double milliseconds = System.Math.Floor(ts.TotalMilliseconds);

        int randomInt = (int)System.Math.Floor(UnityEngine.Random.value * 100);
        // Values below 10 get a leading zero. For example, 1000 ms with 7 gives "100007".
        string randomText = (randomInt < 10) ? "0" + randomInt.ToString() : randomInt.ToString();

        return milliseconds.ToString() + randomText;
    }
#endregion
}
