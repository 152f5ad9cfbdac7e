/*
 * Stores the steering type exactly as given, with no check on its value.
 */
using UnityEngine;

public class ControlsManager : MonoBehaviour
{
    public string steering;

    public void ChangeSteering(string type)
    {
        steering = type;
    }
}
