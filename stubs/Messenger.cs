// Stand-in for the game's Messenger event bus, outside code: listeners by message name, called
// in the order added (one added twice is called twice). A message that requires a listener and
// has none prints a warning and goes on.
using System;
using System.Collections.Generic;

public enum MessengerMode
{
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER,
}

public static class Messenger
{
    static readonly Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

    public static void AddListener(string eventType, Action handler)
    {
        if (!listeners.ContainsKey(eventType))
            listeners[eventType] = new List<Action>();
        listeners[eventType].Add(handler);
    }

    public static void RemoveListener(string eventType, Action handler)
    {
        if (listeners.ContainsKey(eventType))
            listeners[eventType].Remove(handler);
    }

    public static void Broadcast(string eventType, MessengerMode mode = MessengerMode.REQUIRE_LISTENER)
    {
        List<Action> handlers;
        if (!listeners.TryGetValue(eventType, out handlers) || handlers.Count == 0)
        {
            if (mode == MessengerMode.REQUIRE_LISTENER)
                Console.WriteLine("Messenger: no listener for " + eventType);
            return;
        }
        foreach (Action handler in handlers.ToArray())
            handler();
    }
}
