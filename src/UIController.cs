/*
 * Drives the HUD from Messenger events and direct calls. Awake registers seven listeners, and
 * OnDestroy removes the same seven. Pause, win and fail screens hide the HUD by disabling its
 * Image, Text and RawImage components rather than deactivating GameObjects. Win and fail also
 * pause the game, then show an ad after two unscaled seconds. The health bar and the mm:ss timer
 * are updated from values pushed or read from managers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    [SerializeField] Image currentHealth;
    [SerializeField] public GameObject buttonsPanel, playerAvatar, cameraMap, carControllers, playerJoystick, hijackButton, failPanel, timer, map;
    [SerializeField] public GameObject loading, winScreen, pauseScreen, TakeCar;
    [SerializeField] public GameObject dGearBox, rGearBox, gas, brake;
    List<GameObject> partsOfInterface;
    float health;
    Text timerText;

    void Awake()
    {
        Messenger.AddListener("CAR_CAN_BE_HIJACKED", CarCanBeHijacked);
        Messenger.AddListener("CAR_CANNOT_BE_HIJACKED", CarCanNotBeHijacked);
        Messenger.AddListener("PLAYER_DIED", FailPanel);
        Messenger.AddListener("PAUSE_CLICKED", PauseScreen);
        Messenger.AddListener("PLAY_CLICKED", Play);
        Messenger.AddListener("TIME_UPDATED", UpdateTimer);
        Messenger.AddListener("TIME_IS_UP", FailPanel);
        // The timer's Text is cached here, so UpdateTimer needs the timer object to have a Text
        // child.
        timerText = timer.GetComponentInChildren<Text>();
        // The bar's starting x-scale is taken as full health for UpdateCurrentHealth.
        health = currentHealth.rectTransform.localScale.x;
        partsOfInterface = new List<GameObject>();
        AddInterfaceParts();

    }
    // Use this for initialization
    void Start()
    {
        carControllers.SetActive(false);
        hijackButton.SetActive(false);
        winScreen.SetActive(false);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("CAR_CAN_BE_HIJACKED", CarCanBeHijacked);
        Messenger.RemoveListener("CAR_CANNOT_BE_HIJACKED", CarCanNotBeHijacked);
        Messenger.RemoveListener("PLAYER_DIED", FailPanel);
        Messenger.RemoveListener("PAUSE_CLICKED", PauseScreen);
        Messenger.RemoveListener("PLAY_CLICKED", Play);
        Messenger.RemoveListener("TIME_UPDATED", UpdateTimer);
        Messenger.RemoveListener("TIME_IS_UP", FailPanel);
    }
    public void SetLoading()
    {
        loading.SetActive(true);
    }
    /// <summary>
    /// Only parts that are active are touched, so hidden parts keep their active state. Re-enabling
    /// turns on every image, including both pedals, so CheckSyncOfGasBrake then hides the one whose
    /// gear indicator is off.
    /// </summary>
    void ChangeInterface(bool param)
    {
        foreach (GameObject go in partsOfInterface)
        {
            if (go.activeSelf)
            {

                Image[] images = go.GetComponentsInChildren<Image>();
                if (images != null)
                {
                    foreach (Image img in images)
                    {
                        img.enabled = param;
                    }
                }
                Text[] texts = go.GetComponentsInChildren<Text>();
                if (texts != null)
                {
                    foreach (Text tx in texts)
                    {
                        tx.enabled = param;
                    }
                }
                RawImage[] rawImage = go.GetComponentsInChildren<RawImage>();
                if (rawImage != null)
                {
                    foreach (RawImage ri in rawImage)
                    {
                        ri.enabled = param;
                    }
                }
            }
        }
        if (param)
        {
            CheckSyncOfGasBrake();
        }
    }
    /// <summary>
    /// The parts that ChangeInterface hides and restores for pause, win and fail screens.
    /// </summary>
    void AddInterfaceParts()
    {
        partsOfInterface.Add(buttonsPanel);
        partsOfInterface.Add(playerAvatar);
        partsOfInterface.Add(cameraMap);
        partsOfInterface.Add(carControllers);
        partsOfInterface.Add(playerJoystick);
        partsOfInterface.Add(hijackButton);
        partsOfInterface.Add(TakeCar);
        partsOfInterface.Add(timer);
        partsOfInterface.Add(map);
    }

    void CarCanBeHijacked()
    {
        TakeCar.SetActive(true);
    }

    void CarCanNotBeHijacked()
    {
        TakeCar.SetActive(false);
    }

    public void MoveInCar()
    {
        playerJoystick.SetActive(false);
        carControllers.SetActive(true);
    }

    public void MoveOutOffCar()
    {
        playerJoystick.SetActive(true);
        carControllers.SetActive(false);
    }

    public void PauseScreen()
    {
        ChangeInterface(false);
        pauseScreen.SetActive(true);
    }

    public void Play()
    {
        Managers.Pause.Play();
        pauseScreen.SetActive(false);
        ChangeInterface(true);
    }

    public void WinScreen()
    {
        Managers.Pause.Pause();
        ChangeInterface(false);
        winScreen.SetActive(true);
        StartCoroutine("ShowAd");
    }

    /// <summary>
    /// Expects health in 0–100. With a full-scale x of 2, health 50 gives an x-scale of 1.
    /// </summary>
    public void UpdateCurrentHealth(float _currHealth)
    {
        currentHealth.rectTransform.localScale = new Vector3(_currHealth / 100 * health, currentHealth.rectTransform.localScale.y, currentHealth.rectTransform.localScale.z);
    }

    public void FailPanel()
    {
        Managers.Pause.Pause();
        ChangeInterface(false);
        failPanel.SetActive(true);
        StartCoroutine("ShowAd");
    }


    public void TutorialCompleted()
    {
        DataContainer.Data.TutorialComplete();
    }

    public void UpdateTimer()
    {
        // The casts apply before the division, so 125.7 seconds becomes 125 and shows as 02:05.
        timerText.text = ((int)Managers.Timer.timeToEnd / 60).ToString("D2") + ":" + ((int)Managers.Timer.timeToEnd % 60).ToString("D2");
    }
    /// <summary>
    /// Each pedal image is shown only while its gear box indicator is active.
    /// </summary>
    private void CheckSyncOfGasBrake()
    {
        gas.GetComponent<Image>().enabled = dGearBox.activeSelf;
        brake.GetComponent<Image>().enabled = rGearBox.activeSelf;
    }
    /// <summary>
    /// Counts Time.unscaledDeltaTime, which keeps advancing when Time.timeScale is zero, so the
    /// two-second wait also ends on a paused screen.
    /// </summary>
    IEnumerator ShowAd()
    {
        float timeToShowAd = 0;
        while (timeToShowAd < 2)
        {
            timeToShowAd += Time.unscaledDeltaTime;
            yield return null;
        }
        MIBEVO_Show.Instance.ShowNow();
    }
}
