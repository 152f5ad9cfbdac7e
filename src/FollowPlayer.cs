/*
 * Each LateUpdate copies the player's position, but not its rotation, onto this object.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;

    void LateUpdate()
    {
        transform.position = player.position;
    }
}
