/*
 * Holds the current level, highest level and tutorial flag in one shared static instance, and
 * copies them to and from PlayerPrefs under keys of the same names. Loading falls back to level 1
 * and flag 0, and completing the tutorial saves at once.
 */
using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs.
/// </summary>
public class DataContainer
{
    public static DataContainer Data = new DataContainer();
    public int LevelCurrent = 1, LevelMax = 1, TutorialCompleted;

    public void SavePlayerData()
    {
        PlayerPrefs.SetInt("LevelCurrent", LevelCurrent);
        PlayerPrefs.SetInt("LevelMax", LevelMax);
        PlayerPrefs.SetInt("TutorialCompleted", TutorialCompleted);
        PlayerPrefs.Save();
    }

    public void LoadPlayerData()
    {
        LevelCurrent = PlayerPrefs.GetInt("LevelCurrent", 1);
        LevelMax = PlayerPrefs.GetInt("LevelMax", 1);
        TutorialCompleted = PlayerPrefs.GetInt("TutorialCompleted", 0);
    }

    public void TutorialComplete()
    {
        TutorialCompleted = 1;
        SavePlayerData();
    }
}
