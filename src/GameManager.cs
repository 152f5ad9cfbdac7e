/*
 * Scene-level entry point. On Start it calls MIBEVO_Show.Instance.ShowNow, unpauses, then
 * initialises the TaskController before the BotController. It also reloads the Game scene for
 * restarts and level changes, and loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public TaskController taskController;
    public MonoPull pull;
    public BotController botController;
    void Start () {
        MIBEVO_Show.Instance.ShowNow();
        Managers.Pause.Play();
        taskController.Init();
        botController.Init();
    }

    public void Restart()
    {
        Managers.Interface.SetLoading();
        SceneManager.LoadScene("Game");   
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void MoveNextLevel()
    {
        Managers.Interface.SetLoading();
        // Levels wrap after 20: level 5 becomes 6, and level 20 becomes 1.
        if (DataContainer.Data.LevelCurrent < 20)
        {
            DataContainer.Data.LevelCurrent++;
        }
        else
        {
            DataContainer.Data.LevelCurrent = 1;
        }
        // Saved before the reload, so TaskController.Init in the new scene loads and starts the
        // new level.
        DataContainer.Data.SavePlayerData();
        SceneManager.LoadScene("Game");
    }

    public void GameOver()
    {
    }

   
}
