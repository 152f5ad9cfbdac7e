/*
 * Copies each manager on its own object into a static field when it wakes, so any script can reach
 * the managers by type name without holding a reference. A manager missing from that object leaves
 * its field null.
 */
using UnityEngine;

/// <summary>
/// Lives on one object with every manager and hands them out to the scripts.
/// </summary>
public class Managers : MonoBehaviour
{
    public static PlayerManager Player;
    public static PauseManager Pause;
    public static UIController Interface;
    public static GameManager Game;
    public static TimerManager Timer;
    public static ControlsManager Controls;
    public static DaytimeManager Daytime;
    public static TextManager Text;
    public static PoliceManager Police;

    /// <summary>
    /// Scripts that read these fields before this Awake runs get null.
    /// </summary>
    void Awake()
    {
        Player = GetComponent<PlayerManager>();
        Pause = GetComponent<PauseManager>();
        Interface = GetComponent<UIController>();
        Game = GetComponent<GameManager>();
        Timer = GetComponent<TimerManager>();
        Controls = GetComponent<ControlsManager>();
        Daytime = GetComponent<DaytimeManager>();
        Text = GetComponent<TextManager>();
        Police = GetComponent<PoliceManager>();
    }
}
