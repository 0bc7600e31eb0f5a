using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// PlayerPrefManager keeps the player's settings and records in PlayerPrefs:
/// language, sound, unlocked levels and best scores.
/// </summary>
public static class PlayerPrefManager {

    // Language read from the system by the loading screen
    public static string GetLanguage()
    {
        return PlayerPrefs.GetString("Language");
    }

    public static void SetLanguage(string language)
    {
        PlayerPrefs.SetString("Language", language);
    }

    // "ON" or "OFF", sound is on after a fresh install
    public static string GetSound()
    {
        return PlayerPrefs.GetString("Sound", "ON");
    }

    public static void SetSound(string sound)
    {
        PlayerPrefs.SetString("Sound", sound);
    }

    // Level 1 is always open, the others once the player has reached them
    public static bool LevelIsUnlocked(string levelName)
    {
        return levelName == "Level 1" || PlayerPrefs.GetInt(levelName + " Unlocked") == 1;
    }

    // Called as a level starts, so reaching a level opens its button
    public static void UnlockLevel()
    {
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + " Unlocked", 1);
    }

    // Cheat code of the loading screen
    public static void UnlockAllLevel()
    {
        for (int i = 1; i <= 16; i++) {
            PlayerPrefs.SetInt("Level " + i + " Unlocked", 1);
        }
    }

    // Best score of a challenge level in goals, higher is better
    public static float GetBestScore(string levelName)
    {
        return PlayerPrefs.GetFloat(levelName + " BestScore");
    }

    public static void SetBestScore(string levelName, float score)
    {
        PlayerPrefs.SetFloat(levelName + " BestScore", score);
    }

    // Record of Around The World in trials, fewer is better, 0 when there is no record yet
    public static int GetBestScoreAroundTheWorld(string levelName)
    {
        return PlayerPrefs.GetInt(levelName + " BestTrials");
    }

    public static void SetBestScoreAroundTheWorld(string levelName, int trials)
    {
        PlayerPrefs.SetInt(levelName + " BestTrials", trials);
    }
}
