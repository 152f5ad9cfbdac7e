using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool: Pop hands out a returned object of that key first, else a new copy of its prefab.
/// </summary>
public class MonoPull : MonoBehaviour
{
    public static MonoPull Instance;
    public string[] keys;
    public GameObject[] prefabs;
    Dictionary<string, Stack<GameObject>> returned = new Dictionary<string, Stack<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    public GameObject Pop(string key)
    {
        Stack<GameObject> stack;
        GameObject obj = returned.TryGetValue(key, out stack) && stack.Count > 0
            ? stack.Pop()
            : Instantiate(prefabs[System.Array.IndexOf(keys, key)]);
        obj.SetActive(true);
        return obj;
    }

    public void Return(GameObject obj, string key)
    {
        obj.SetActive(false);
        if (!returned.ContainsKey(key))
        {
            returned[key] = new Stack<GameObject>();
        }
        returned[key].Push(obj);
    }
}
