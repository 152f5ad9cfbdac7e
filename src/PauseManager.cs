/*
 * Pauses and resumes by setting the global time scale to 0 or 1.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    public void Play()
    {
        Time.timeScale = 1;
    }

    public void Pause()
    {
        Time.timeScale = 0;
    }
}
