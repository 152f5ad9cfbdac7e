/*
 * On click, shows the tutorial object if the saved tutorial flag is 0, and then activates the
 * timer in every case.
 */
using UnityEngine;

public class Missin1Button : MonoBehaviour {
    public GameObject tutorial;
    public void Click()
    {
        if (DataContainer.Data.TutorialCompleted == 0)
        {
            tutorial.SetActive(true);
        }
        Managers.Timer.Activate();
    }
}
