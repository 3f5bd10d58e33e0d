/*
 * Stores best scores per player and per level in PlayerPrefs, keyed by the selected profile's
 * index from ProfileManager, and sums them across GameManager's levels.
 */
using UnityEngine;

public class HighScoreManager : Singleton<HighScoreManager> {
    public const string PREFS_PLAYER_NAME = "PlayerName";
    public const string PREFS_LEVEL_HIGHSCORE = "HighScore_level_";
    private const int LeaderboardLength = 10;
    public int newScore;

    public string getPlayerName()
    {
        int playerIndex= ProfileManager.INSTANCE.GetPlayerIndex(ProfileManager.INSTANCE.GetSelectedPlayer());
        return PlayerPrefs.GetString("user" + playerIndex + "name", string.Empty);
    }

    public void SaveNewScore(int score, string levelName) {
        newScore = score;
        // Only a strictly higher score is written; an equal score leaves the stored value as it
        // is.
        if(newScore > GetScoreByLevel(levelName)) {
            SaveScoreByLevel(newScore, levelName);
        }
    }

    public void SaveScoreByLevel(int score, string level)
    {
        int playerIndex = ProfileManager.INSTANCE.GetPlayerIndex(ProfileManager.INSTANCE.GetSelectedPlayer());
        if (playerIndex!=-1)
        {
            PlayerPrefs.SetInt("user"+playerIndex + level + "score", score);
        }
        else 
        {
            Debug.LogWarning("There is not any selected player.");
        }
    }

    public int GetScoreByLevel(string level)
    {
        int playerIndex = ProfileManager.INSTANCE.GetPlayerIndex(ProfileManager.INSTANCE.GetSelectedPlayer());
        // With no selected player the index is -1, so this reads a key containing -1 and returns 0
        // if it is unset, while SaveScoreByLevel refuses to write.
        return PlayerPrefs.GetInt("user" + playerIndex + level + "score", 0);
    }

    public int GetSumLevelsScore()
    {
        int sum = 0;
        if (GameManager.INSTANCE != null)
        {
            foreach (Level level in GameManager.INSTANCE.levelList)
            {
                sum += GetScoreByLevel(level.name);
            }

        }
        return sum;
    }

    void OnApplicationQuit()
    {
        // Flushes pending PlayerPrefs writes to disk when the application exits.
        PlayerPrefs.Save();
    }
}
