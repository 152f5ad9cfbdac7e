using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public enum playerState { onFoot, inCar }

    public GameObject player;
    public playerState status;

    void Awake()
    {
        Messenger.AddListener("TAKE_CAR", TakeCar);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("TAKE_CAR", TakeCar);
    }

    /// <summary>
    /// The player gets in the car: car controls replace the joystick, and the police hear of it.
    /// </summary>
    void TakeCar()
    {
        status = playerState.inCar;
        Managers.Interface.MoveInCar();
        Messenger.Broadcast("PLAYER_IN_CAR");
    }
}
