using System;
using UnityEngine;

/// <summary>
/// The pool keys of the cars that may spawn on ground of objectWithAllowedLayer's layer.
/// </summary>
[Serializable]
public class BotSet
{
    public GameObject objectWithAllowedLayer;
    public string[] keys;
}
