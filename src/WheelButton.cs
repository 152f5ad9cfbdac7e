/*
 * On click, broadcasts TYPE_OF_STEERING_CLICKED and switches the controls to "Wheel" steering.
 */
using UnityEngine;

public class WheelButton : MonoBehaviour {

    public void Click()
    {
        Messenger.Broadcast("TYPE_OF_STEERING_CLICKED");
        Managers.Controls.ChangeSteering("Wheel");
    }
}
