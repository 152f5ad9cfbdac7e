using UnityEngine;

public class DaytimeManager : MonoBehaviour
{
    public enum Daytime { Day, Night }

    /// <summary>
    /// The lights of each daytime, indexed by Daytime.
    /// </summary>
    public GameObject[] daytimeObjects;

    public void SetDaytime(Daytime daytime)
    {
        for (int i = 0; i < daytimeObjects.Length; i++)
        {
            daytimeObjects[i].SetActive(i == (int)daytime);
        }
    }
}
