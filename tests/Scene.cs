using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from saved data at its levels and the Game scene that example/ builds.
/// </summary>
public static class Scene
{
    public static void Start(int level = 1, int levelMax = 1)
    {
        DataContainer.Data = new DataContainer { LevelCurrent = level, LevelMax = levelMax };
        DataContainer.Data.SavePlayerData();
        Host.Start();
    }

    public static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        return Host.Find(name).activeSelf;
    }

    public static Vector3 At(string name)
    {
        return Host.Find(name).transform.position;
    }

    public static int Ads { get { return MIBEVO_Show.Instance.shown; } }

    /// <summary>
    /// The messages of those names broadcast from now on.
    /// </summary>
    public static List<string> Hear(params string[] messages)
    {
        List<string> heard = new List<string>();
        foreach (string message in messages)
            Messenger.AddListener(message, () => heard.Add(message));
        return heard;
    }

    /// <summary>
    /// What the typed lines print.
    /// </summary>
    public static string Output(params string[] lines)
    {
        TextWriter screen = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string line in lines)
            Host.Do(line);
        Console.SetOut(screen);
        return output.ToString();
    }
}
