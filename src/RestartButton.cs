/*
 * On click, broadcasts RESTART_CLICKED, unpauses, and then asks the game manager to reload the
 * Game scene.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {

    public void Click()
    {
        Messenger.Broadcast("RESTART_CLICKED");
        Managers.Pause.Play();
        Managers.Game.Restart();
    }
}
