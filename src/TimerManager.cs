using UnityEngine;

/// <summary>
/// Counts timeToEnd down in scaled time once activated, so it stops while paused.
/// </summary>
public class TimerManager : MonoBehaviour
{
    public float timeToEnd;
    bool running;

    public void Activate()
    {
        running = true;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        timeToEnd = System.Math.Max(0, timeToEnd - Time.deltaTime);
        Messenger.Broadcast("TIME_UPDATED");
        if (timeToEnd == 0)
        {
            running = false;
            Messenger.Broadcast("TIME_IS_UP");
        }
    }
}
