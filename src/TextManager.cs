using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    public Text text;
    /// <summary>
    /// Indexed by mission id, like TaskController's arrays.
    /// </summary>
    public string[] missionTexts;

    public void ShowTextmission(int id)
    {
        text.text = missionTexts[id];
    }
}
