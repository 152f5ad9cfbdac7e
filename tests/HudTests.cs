/*
 * Tests of the game HUD, driven by command lines passed to Host.Do and checked through the Scene
 * helpers Shown, Get and Hear. Each test calls Start first, so it begins at level 1 in a freshly
 * built scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class HudTests
{
    [Fact]
    public void HijackPutsThePlayerInTheCar()
    {
        Start();
        Host.Do("send CAR_CAN_BE_HIJACKED");
        Assert.True(Shown("TakeCar"));
        Host.Do("send CAR_CANNOT_BE_HIJACKED");
        Assert.False(Shown("TakeCar"));
        Host.Do("send CAR_CAN_BE_HIJACKED");
        // Hear subscribes only from here, so the expected list holds just the PLAYER_IN_CAR
        // broadcast caused by the click.
        var heard = Hear("PLAYER_IN_CAR");
        Host.Do("TakeCar Click");
        Assert.False(Shown("TakeCar"));
        Assert.Equal(PlayerManager.playerState.inCar, Managers.Player.status);
        Assert.True(Shown("CarControllers") && !Shown("Joystick"));
        Assert.Equal(new[] { "PLAYER_IN_CAR" }, heard);
        Host.Do("UI MoveOutOffCar");
        Assert.True(!Shown("CarControllers") && Shown("Joystick"));
    }

    [Fact]
    public void PauseHidesTheHudAndPlayRestoresItInGear()
    {
        Start();
        Host.Do("TakeCar Click");
        Host.Do("UI Pause");
        Host.Do("send PAUSE_CLICKED");
        Assert.True(Shown("PauseScreen"));
        // Pausing while in the car hides Gas, Brake and Timer, but the Joystick stays enabled.
        Assert.False(Get<Image>("Gas").enabled || Get<Image>("Brake").enabled || Get<Text>("Timer").enabled);
        Assert.True(Get<Image>("Joystick").enabled);
        Host.Do("send PLAY_CLICKED");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseScreen"));
        Assert.True(Get<Image>("Gas").enabled && Get<Text>("Timer").enabled);
        // Brake stays hidden after play, so resuming restores the in-gear set of controls rather
        // than every control.
        Assert.False(Get<Image>("Brake").enabled);
    }

    [Fact]
    public void HealthBarScalesFromItsFullWidth()
    {
        Start();
        Host.Do("UI UpdateCurrentHealth 50");
        // A health of 50 is expected to give a horizontal scale of 0.6 of the bar's full width,
        // compared to five decimal places.
        Assert.Equal(0.6f, Host.Find("HealthBar").transform.localScale.x, 5);
    }

    [Fact]
    public void ButtonsSendTheirMessages()
    {
        Start();
        var heard = Hear("SETTINGS_CLICKED", "RADIO_CLICKED", "TYPE_OF_STEERING_CLICKED");
        Host.Do("Settings Click");
        Assert.True(Shown("SettingsScreen"));
        Host.Do("Radio Click");
        Host.Do("Wheel Click");
        Assert.Equal(new[] { "SETTINGS_CLICKED", "RADIO_CLICKED", "TYPE_OF_STEERING_CLICKED" }, heard);
        Assert.Equal("Wheel", Managers.Controls.steering);
    }

    [Fact]
    public void MinimapLightsOnlyItsOwnView()
    {
        Start();
        // OnPreCull and OnPostRender bracket the minimap render: only MinimapLight is on between
        // them, and Day and Night come back afterwards.
        Host.Do("MinimapCamera OnPreCull");
        Assert.True(Get<Light>("MinimapLight").enabled);
        Assert.False(Get<Light>("Day").enabled || Get<Light>("Night").enabled);
        Host.Do("MinimapCamera OnPostRender");
        Assert.False(Get<Light>("MinimapLight").enabled);
        Assert.True(Get<Light>("Day").enabled && Get<Light>("Night").enabled);
    }
}
