/*
 * On click, broadcasts SETTINGS_CLICKED and shows the settings screen.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingsButton : MonoBehaviour
{
    public GameObject settingsScreen;
    public void Click()
    {
        Messenger.Broadcast("SETTINGS_CLICKED");
        settingsScreen.SetActive(true);
    }
}
