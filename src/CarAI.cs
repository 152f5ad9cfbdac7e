using System;
using UnityEngine;

/// <summary>
/// A traffic car. The events are raised by the rest of the game.
/// </summary>
public class CarAI : MonoBehaviour
{
    public bool dontDestroy;
    public event Action<CarAI> OnDestroy, OnDetached, OnAttached;

    /// <summary>
    /// Runs on every spawn: the car heads for the nearest Node.
    /// </summary>
    public void Init()
    {
        GameObject nearest = null;
        foreach (GameObject node in GameObject.FindGameObjectsWithTag("Node"))
        {
            if (nearest == null || Vector3.Distance(transform.position, node.transform.position) < Vector3.Distance(transform.position, nearest.transform.position))
            {
                nearest = node;
            }
        }
        GetComponent<NavMeshAgent>().SetDestination(nearest.transform.position);
    }
}
