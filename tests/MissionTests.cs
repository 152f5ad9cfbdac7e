/*
 * Tests of a mission's life cycle: level setup from the saved LevelCurrent and LevelMax, the
 * finish and lose trigger zones, the win and fail screens with their delayed ads, advancing and
 * wrapping levels, restart, the countdown timer and the tutorial flag. Scene.Start saves the
 * levels before building the scene, so each test's arguments choose the level under test.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class MissionTests
{
    [Fact]
    public void LevelStartSetsUpTheMission()
    {
        // The ad count is read before Start because starting a level is expected to show one ad.
        int ads = Ads;
        Start();
        Assert.Equal(ads + 1, Ads);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("Day") && !Shown("Night"));
        Assert.Equal("Mission 1", Get<Text>("MissionText").text);
        Assert.True(Shown("Police1") && !Shown("Police2"));
        Assert.Equal(At("Finish1"), At("MissionMark"));
        Assert.Equal(At("Start1"), At("Player"));
        Assert.Equal(At("Finish1"), At("Finish"));
        Assert.True(Get<SphereCollider>("Finish").enabled);
        Assert.Equal(10, Get<SphereCollider>("Finish").radius);
        Assert.False(Get<TaskController>("Finish").correct_zone);
        Vector3 arrow = Host.Find("Arrow").transform.eulerAngles;
        Assert.True(Shown("Arrow"));
        Assert.Equal(60, arrow.x);
        // The expected yaw is atan2(10, 80) in degrees, about 7.125, compared to three decimal
        // places, while the x angle is a fixed 60.
        Assert.Equal(Math.Atan2(10, 80) * 180 / Math.PI, arrow.y, 3);
        Assert.Equal(At("Player"), At("Camera"));
        Assert.Equal(Host.Find("Start1").transform.eulerAngles, Host.Find("Camera").transform.eulerAngles);
        // After 1.5 seconds exactly one traffic car has spawned.
        Host.Do("wait 1.5");
        Assert.Single(Get<BotController>("Traffic").GetSpawnedObjects());
    }

    [Fact]
    public void LastLevelIsAtNightWithoutPoliceOrFinishZone()
    {
        // Level 20 as both current and highest level is the case where night replaces day and no
        // police, finish collider or arrow appear, with the zone already counted as correct.
        Start(20, 20);
        Assert.True(Shown("Night") && !Shown("Day"));
        for (int level = 1; level <= 20; level++)
            Assert.False(Shown("Police" + level));
        Assert.False(Get<SphereCollider>("Finish").enabled);
        Assert.True(Get<TaskController>("Finish").correct_zone);
        Assert.False(Shown("Arrow"));
        Assert.Equal(At("Start20"), At("Player"));
    }

    [Fact]
    public void FinishZoneCountsOnlyThePlayerAndTheHijackedCar()
    {
        Start();
        TaskController task = Get<TaskController>("Finish");
        Host.Do("Finish OnTriggerEnter Player");
        Assert.True(task.correct_zone && !Shown("Arrow"));
        Host.Do("Finish OnTriggerExit Player");
        Assert.True(!task.correct_zone && Shown("Arrow"));
        // Node0 stands for any other object: entering with it leaves the zone incorrect and the
        // arrow shown.
        Host.Do("Finish OnTriggerEnter Node0");
        Assert.True(!task.correct_zone && Shown("Arrow"));
        Host.Do("Finish OnTriggerEnter Car");
        Assert.True(task.correct_zone && !Shown("Arrow"));
        Host.Do("Finish SetNewTarget Node2");
        Assert.Equal(At("Node2"), At("Finish"));
    }

    [Fact]
    public void CompleteMissionShowsTheWinScreenThenAnAd()
    {
        Start();
        var heard = Hear("MISSION_COMPLETED");
        Host.Do("Finish CompleteMission");
        Assert.Equal(new[] { "MISSION_COMPLETED" }, heard);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<Image>("Joystick").enabled);
        Assert.True(Shown("WinScreen"));
        // From level 1 with LevelMax 1, completing the mission raises LevelMax to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelMax"));
        int ads = Ads;
        // The ad must not appear by 1.9 seconds and must appear by 2.1, so its delay lies within
        // that window.
        Host.Do("wait 1.9");
        Assert.Equal(ads, Ads);
        Host.Do("wait 0.2");
        Assert.Equal(ads + 1, Ads);
    }

    [Fact]
    public void LevelMaxAdvancesOnlyFromTheHighestLevelUpToTwenty()
    {
        // Completing level 3 while LevelMax is 5 leaves 5, and at level 20 the limit keeps it at
        // 20.
        Start(3, 5);
        Host.Do("Finish CompleteMission");
        Assert.Equal(5, PlayerPrefs.GetInt("LevelMax"));
        Start(20, 20);
        Host.Do("Finish CompleteMission");
        Assert.Equal(20, PlayerPrefs.GetInt("LevelMax"));
    }

    [Fact]
    public void NextLevelLoadsTheFollowingMission()
    {
        Start();
        // The Loading object is fetched before the move, because the check is that this same
        // instance becomes active.
        GameObject loading = Host.Find("Loading");
        Host.Do("UI MoveNextLevel");
        Assert.True(loading.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal("Mission 2", Get<Text>("MissionText").text);
        Assert.True(Shown("Police2"));
    }

    [Fact]
    public void LevelsCycleFromTwentyBackToOne()
    {
        Start(19, 19);
        Host.Do("UI MoveNextLevel");
        Assert.Equal("Mission 20", Get<Text>("MissionText").text);
        Host.Do("UI MoveNextLevel");
        // Moving on from level 20 wraps LevelCurrent back to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal("Mission 1", Get<Text>("MissionText").text);
    }

    [Fact]
    public void RestartReloadsTheLevelWithTimeRunning()
    {
        Start(3, 3);
        var heard = Hear("RESTART_CLICKED");
        GameObject loading = Host.Find("Loading");
        Host.Do("UI Pause");
        Host.Do("Restart Click");
        Assert.Equal(new[] { "RESTART_CLICKED" }, heard);
        Assert.True(loading.activeSelf);
        // A different Loading object after the click shows the scene was rebuilt, and time runs
        // again even though the test paused first.
        Assert.NotSame(loading, Host.Find("Loading"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Mission 3", Get<Text>("MissionText").text);
    }

    [Fact]
    public void MenuIsAskedFor()
    {
        Start();
        Assert.Contains("The Menu scene is not part of this code.", Output("UI LoadMenu"));
        // Loading the menu leaves no engine objects behind.
        Assert.Empty(Engine.objects);
    }

    [Fact]
    public void LoseTriggerFailsThePlayerAndTheHijackedCarOnly()
    {
        Start();
        // Node0 is not a failing object, so neither the fail panel nor the time scale changes.
        Host.Do("LoseZone OnTriggerEnter Node0");
        Assert.False(Shown("FailPanel"));
        Assert.Equal(1, Time.timeScale);
        int ads = Ads;
        Host.Do("LoseZone OnTriggerEnter Player");
        Assert.True(Shown("FailPanel"));
        Assert.Equal(0, Time.timeScale);
        Host.Do("wait 2.1");
        Assert.Equal(ads + 1, Ads);
        // Starting again gives a fresh scene, so the hijacked car is tested on its own.
        Start();
        Host.Do("LoseZone OnTriggerEnter Car");
        Assert.True(Shown("FailPanel"));
    }

    [Fact]
    public void MissionTimerCountsDownStopsWhilePausedAndFailsAtZero()
    {
        Start();
        Managers.Timer.timeToEnd = 125.7f;
        Host.Do("Mission1 Click");
        Assert.True(Shown("Tutorial"));
        // 125.7 seconds is expected to show as 02:05, that is 2 minutes and 5 seconds with the
        // fraction dropped.
        Assert.Equal("02:05", Get<Text>("Timer").text);
        Host.Do("UI Pause");
        float left = Managers.Timer.timeToEnd;
        Host.Do("wait 1");
        // While paused, a second of waiting leaves timeToEnd unchanged.
        Assert.Equal(left, Managers.Timer.timeToEnd);
        Host.Do("UI Play");
        Managers.Timer.timeToEnd = 0.5f;
        // With 0.5 seconds left, waiting 0.6 runs the timer out; it shows 00:00 rather than a
        // negative time and opens the fail panel.
        Host.Do("wait 0.6");
        Assert.Equal("00:00", Get<Text>("Timer").text);
        Assert.True(Shown("FailPanel"));
    }

    [Fact]
    public void CompletedTutorialIsSavedAndNoLongerShown()
    {
        Start();
        Host.Do("UI TutorialCompleted");
        // Once the flag is saved, Mission1 Click no longer shows the tutorial that it showed in
        // the timer test.
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCompleted"));
        Host.Do("Mission1 Click");
        Assert.False(Shown("Tutorial"));
    }
}
