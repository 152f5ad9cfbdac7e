/*
 * When the player or a hijacked car enters this trigger, PLAYER_DIED is broadcast, which
 * UIController answers with the fail panel.
 */
using UnityEngine;

public class LoseTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("HijackedCar"))
        {
            Messenger.Broadcast("PLAYER_DIED", MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }
}
