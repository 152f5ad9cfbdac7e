/*
 * On click, broadcasts RADIO_CLICKED.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RadioButton : MonoBehaviour
{

    public void Click()
    {
        Messenger.Broadcast("RADIO_CLICKED");
    }
}
