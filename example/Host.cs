using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads the Game scene, runs frames and takes the player's input, a line each.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        Console.WriteLine("Lines: OBJECT METHOD [VALUE], send MESSAGE, wait SECONDS, show [OBJECT].");
        string line;
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>
    /// Loads the Game scene as Unity does at start, and runs its first frame.
    /// </summary>
    public static void Start()
    {
        Engine.BuildScene = GameScene.Build;
        SceneManager.LoadScene("Game");
        Engine.Run(Engine.frame);
    }

    /// <summary>
    /// The scene's object of that name, shown or hidden.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// Runs one typed line; a sent method or message is followed by one frame.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length == 0)
                return;
            if (words[0] == "wait")
                Engine.Run(Number(words[1]));
            else if (words[0] == "show")
                Show(words.Length > 1 ? Find(words[1]) : null);
            else
            {
                if (words[0] != "send")
                    Send(Find(words[0]), words);
                else
                {
                    // The rest of the game puts the player on foot before it says so.
                    if (words[1] == "PLAYER_OUT_OF_CAR")
                        Managers.Player.status = PlayerManager.playerState.onFoot;
                    Messenger.Broadcast(words[1]);
                }
                Engine.Run(Engine.frame);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("can't do \"" + line + "\": " + e.Message);
        }
    }

    /// <summary>
    /// Sends the method as a button or the physics engine does. A value that is no number names
    /// the object whose component of the method's parameter type is passed.
    /// </summary>
    static void Send(GameObject target, string[] words)
    {
        MethodInfo method = target.GetComponents<Component>()
            .Select(c => c.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(m => m != null);
        if (method == null)
            throw new ArgumentException(target.name + " has no " + words[1]);
        if (words.Length < 3)
        {
            target.SendMessage(words[1]);
            return;
        }
        Type type = method.GetParameters()[0].ParameterType;
        target.SendMessage(words[1], typeof(Component).IsAssignableFrom(type)
            ? Find(words[2]).GetComponent(type)
            : Convert.ChangeType(Number(words[2]), type));
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Without an object: the scene, the time scale, the saved levels and the ads shown. With one:
    /// whether it is shown, and its components' values as the editor lists them.
    /// </summary>
    static void Show(GameObject target)
    {
        if (target == null)
        {
            Console.WriteLine("shown: " + string.Join(", ", Engine.objects.Where(o => o.activeSelf)));
            Console.WriteLine("hidden: " + string.Join(", ", Engine.objects.Where(o => !o.activeSelf)));
            Console.WriteLine("time scale " + Time.timeScale + "; level " + DataContainer.Data.LevelCurrent + ", highest " + DataContainer.Data.LevelMax
                + ", tutorial completed " + DataContainer.Data.TutorialCompleted + "; ads shown " + MIBEVO_Show.Instance.shown);
            return;
        }
        Console.WriteLine(target.name + (target.activeSelf ? ": shown" : ": hidden"));
        foreach (Component component in target.GetComponents<Component>())
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", component.GetType()
                .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.FieldType.IsValueType || f.FieldType == typeof(string)))
                .Select(f => f.Name + " " + f.GetValue(component))));
    }
}
