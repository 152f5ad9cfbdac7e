/*
 * On click, broadcasts TAKE_CAR and hides its own button.
 */
using UnityEngine;

public class TakeCarButton : MonoBehaviour
{

    public void Click()
    {
        Messenger.Broadcast("TAKE_CAR");
        this.gameObject.SetActive(false);
    }

}
