using UnityEngine;

public class PoliceManager : MonoBehaviour
{
    /// <summary>
    /// The police placed for each level, indexed by level.
    /// </summary>
    public GameObject[] policeInLevels;

    public void EnablePolice(int level)
    {
        policeInLevels[level].SetActive(true);
    }
}
