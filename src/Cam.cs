using UnityEngine;

public class Cam : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// Takes the target's pose the way TaskController copies it at mission start.
    /// </summary>
    void LateUpdate()
    {
        transform.localPosition = target.position;
        transform.localEulerAngles = target.rotation.eulerAngles;
    }
}
