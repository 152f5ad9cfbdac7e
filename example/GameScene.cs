/*
 * Fills the Game scene with bare objects and wires them together. One object carries all the
 * managers. Part makes HUD parts, shown or hidden and under an optional parent, and Place sets
 * scene objects on the y = 0 plane. Build sets each script's fields in an order where every
 * reference exists when it is assigned, such as the player before the camera, task and police that
 * point at it. When Build runs inside a scene load, no Awake or Start fires until it returns, so
 * the scripts wake with these fields already set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Game scene's objects with the fields the scene sets: placeholders, no art. Every
/// tenth level has radius 0, every fourth is at night; each level's police car starts hidden.
/// </summary>
public static class GameScene
{
    public static void Build(string sceneName)
    {
        // Any other name builds nothing, and the scene stays empty because the load has already
        // removed the old objects.
        if (sceneName != "Game")
        {
            Console.WriteLine("The " + sceneName + " scene is not part of this code.");
            return;
        }
        // Every manager shares this one object so that Managers.Awake can collect them with
        // GetComponent. Managers is added first, so its Awake runs ahead of the others' and the
        // static fields are filled before they wake.
        GameObject managers = new GameObject("UI");
        managers.AddComponent<Managers>();
        PlayerManager playerManager = managers.AddComponent<PlayerManager>();
        managers.AddComponent<PauseManager>();
        UIController ui = managers.AddComponent<UIController>();
        GameManager game = managers.AddComponent<GameManager>();
        // These are scaled seconds: at time scale 1 this is 15000 frames of 0.02 s, counted once
        // the timer is activated.
        managers.AddComponent<TimerManager>().timeToEnd = 300;
        managers.AddComponent<ControlsManager>();
        DaytimeManager daytime = managers.AddComponent<DaytimeManager>();
        TextManager text = managers.AddComponent<TextManager>();
        PoliceManager police = managers.AddComponent<PoliceManager>();

        ui.buttonsPanel = Part<Image>("ButtonsPanel", true);
        ui.playerAvatar = Part<Image>("PlayerAvatar", true);
        ui.cameraMap = Part<RawImage>("CameraMap", true);
        ui.carControllers = Part<Image>("CarControllers", false);
        ui.playerJoystick = Part<Image>("Joystick", true);
        ui.hijackButton = Part<Image>("HijackButton", false);
        ui.failPanel = Part<Image>("FailPanel", false);
        ui.timer = Part<Text>("Timer", true);
        ui.map = Part<RawImage>("Map", true);
        ui.loading = Part<Image>("Loading", false);
        ui.winScreen = Part<Image>("WinScreen", false);
        ui.pauseScreen = Part<Image>("PauseScreen", false);
        ui.TakeCar = Part<Image>("TakeCar", false);
        ui.TakeCar.AddComponent<TakeCarButton>();
        ui.dGearBox = Part<Image>("DGearBox", true, ui.carControllers);
        ui.rGearBox = Part<Image>("RGearBox", false, ui.carControllers);
        ui.gas = Part<Image>("Gas", true, ui.carControllers);
        ui.brake = Part<Image>("Brake", true, ui.carControllers);
        GameObject health = Part<Image>("HealthBar", true, ui.playerAvatar);
        health.transform.localScale = new Vector3(1.2f, 1, 1);
        // currentHealth is not public, so it is set by reflection. GetField matches this exact
        // name and gives null if the field is renamed, so this line must change with it.
        typeof(UIController).GetField("currentHealth", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ui, health.GetComponent<Image>());
        Part<Image>("Restart", true, ui.buttonsPanel).AddComponent<RestartButton>();
        Part<Image>("Settings", true, ui.buttonsPanel).AddComponent<SettingsButton>().settingsScreen = Part<Image>("SettingsScreen", false);
        Part<Image>("Radio", true, ui.buttonsPanel).AddComponent<RadioButton>();
        Part<Image>("Wheel", true, ui.buttonsPanel).AddComponent<WheelButton>();
        Part<Image>("Mission1", true, ui.buttonsPanel).AddComponent<Missin1Button>().tutorial = Part<Image>("Tutorial", false);
        text.text = Part<Text>("MissionText", true).GetComponent<Text>();

        GameObject player = Place("Player", 0, 0, "Player");
        player.AddComponent<SphereCollider>();
        playerManager.player = player;
        Place("Car", 5, 0, "HijackedCar").AddComponent<BoxCollider>();
        Place("CarZone", 5, 0, "HijackedCar").AddComponent<SphereCollider>().isTrigger = true;
        // Cam copies the target's pose every LateUpdate, so the target must be set before the
        // first frame runs.
        Cam cam = Place("Camera", 0, 0, "MainCamera").AddComponent<Cam>();
        cam.target = player.transform;
        // Order matters: daytimeObjects is indexed by Daytime, so slot 0 (Day) must be day and
        // slot 1 (Night) must be night.
        GameObject day = Place("Day"), night = Place("Night");
        daytime.daytimeObjects = new[] { day, night };
        MinimapDisableLights minimap = Place("MinimapCamera").AddComponent<MinimapDisableLights>();
        minimap.cameraLight = Place("MinimapLight").AddComponent<Light>();
        minimap.cameraLight.enabled = false;
        minimap.Lights = new List<Light> { day.AddComponent<Light>(), night.AddComponent<Light>() };
        for (int i = 0; i < 4; i++)
        {
            // Nodes sit at x = 0, 60, 120 and 180, z = 30. CarAI.Init picks the nearest shown one,
            // so a car at x = 100 heads for the node at 120.
            Place("Node" + i, 60 * i, 30, "Node").AddComponent<SphereCollider>().isTrigger = true;
        }
        Place("LoseZone", -100, 0).AddComponent<LoseTrigger>();

        GameObject road = Place("Road");
        road.layer = 8;
        road.transform.position = new Vector3(0, -0.5f, 0);
        road.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        GameObject car = Place("TrafficCar");
        // The traffic car is only a prefab for the pool. Being hidden, it is not woken by the
        // load, and Instantiate copies it hidden until MonoPull.Pop shows it.
        car.SetActive(false);
        car.AddComponent<NavMeshAgent>();
        car.AddComponent<CarAI>();
        car.AddComponent<BoxCollider>();
        game.pull = Place("Pool").AddComponent<MonoPull>();
        // keys and prefabs are parallel arrays: Pop finds the key's index in keys and copies the
        // prefab at that index, so "Car" gives index 0, the traffic car.
        game.pull.keys = new[] { "Car" };
        game.pull.prefabs = new[] { car };
        BotController traffic = game.botController = Place("Traffic").AddComponent<BotController>();
        traffic.min_spawn_radius = 20;
        traffic.max_spawn_radius = 60;
        traffic.destroy_radius_sqr = 40000;
        traffic.max_objects = 5;
        traffic.respawn_cd = 1;
        // This selects only the road's layer: 1 << 8 = 256.
        traffic.layer_mask = 1 << road.layer;
        traffic.setOfBot = new[] { new BotSet { objectWithAllowedLayer = road, keys = new[] { "Car" } } };

        TaskController task = game.taskController = Place("Finish").AddComponent<TaskController>();
        task.GetComponent<SphereCollider>().isTrigger = true;
        task.arrow = Place("Arrow").transform;
        task.player = player.transform;
        task.myCamera = cam;
        task.missionMark = Place("MissionMark").AddComponent<FollowPlayer>();
        // These arrays get 21 slots so that a level number indexes them directly and slot 0 stays
        // null. daytimeInMissions has 20 slots and is indexed by level - 1.
        task.positionStart = new Transform[21];
        task.positionsFinish = new Transform[21];
        task.radiuses = new float[21];
        task.daytimeInMissions = new DaytimeManager.Daytime[20];
        text.missionTexts = new string[21];
        police.policeInLevels = new GameObject[21];
        for (int level = 1; level <= 20; level++)
        {
            // Level 3 starts at (30, 0, -20) facing yaw 90 and finishes at (30, 0, 80), 100 units
            // along z.
            task.positionStart[level] = Place("Start" + level, 10 * level, -20).transform;
            task.positionStart[level].eulerAngles = new Vector3(0, 90, 0);
            task.positionsFinish[level] = Place("Finish" + level, 10 * level, 80).transform;
            task.radiuses[level] = level % 10 == 0 ? 0 : 10;
            task.daytimeInMissions[level - 1] = level % 4 == 0 ? DaytimeManager.Daytime.Night : DaytimeManager.Daytime.Day;
            text.missionTexts[level] = "Mission " + level;
            // Each police car waits 30 units along x from its level's start, for example at (60,
            // 0, -20) for level 3.
            GameObject cop = police.policeInLevels[level] = Place("Police" + level, 10 * level + 30, -20, "Police");
            cop.SetActive(false);
            cop.AddComponent<PoliceNavMeshController>().target = player.transform;
            cop.AddComponent<SphereCollider>().isTrigger = true;
        }
    }

    static GameObject Place(string name, float x = 0, float z = 0, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, 0, z);
        return obj;
    }

    /// <summary>
    /// A part of the HUD, drawn by its T.
    /// </summary>
    static GameObject Part<T>(string name, bool shown, GameObject parent = null) where T : Behaviour, new()
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent == null ? null : parent.transform;
        part.AddComponent<T>();
        // During a load this only records the flag. The load then wakes the shown parts, and a
        // hidden part wakes when it is first shown.
        part.SetActive(shown);
        return part;
    }
}
