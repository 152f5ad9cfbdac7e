/*
 * Drives a police NavMeshAgent in one of two modes, switched by PLAYER_IN_CAR and
 * PLAYER_OUT_OF_CAR messages. While the player is in a car, a coroutine keeps steering the agent
 * at speed 20 toward target. Otherwise the agent moves at speed 5 to the nearest object tagged
 * Node. A non-trigger HijackedCar collider inside this object's trigger pauses the chase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class PoliceNavMeshController : MonoBehaviour
{
    [SerializeField] bool cityMove;
    [SerializeField] bool followTarget;
    [SerializeField] GameObject nodeToFollow;
    public Transform target;
    NavMeshAgent navAgent;
    [SerializeField] bool stopBot;
    void OnEnable()
    {
        navAgent = GetComponent<NavMeshAgent>();
        Messenger.AddListener("PLAYER_IN_CAR", FollowTarget);
        Messenger.AddListener("PLAYER_OUT_OF_CAR", CityMove);
        // On enable the mode follows the player's current state, applied after 0.2 seconds.
        if (Managers.Player.status == PlayerManager.playerState.inCar)
        {
            Invoke("FollowTarget", 0.2f);
        }
        else
        {
            Invoke("CityMove", 0.2f);
        }
    }
    void OnDisable()
    {
        Messenger.RemoveListener("PLAYER_IN_CAR", FollowTarget);
        Messenger.RemoveListener("PLAYER_OUT_OF_CAR", CityMove);
        // Ends any FindTarget loop, so a disabled car stops chasing.
        StopAllCoroutines();
    }
    void OnDestroy()
    {
    }

    void FollowTargetWithDelay()
    {
        Invoke("FollowTarget", 0.2f);
    }
    void CityMoveWithDelay()
    {
        Invoke("CityMove", 0.2f);
    }

    void FollowTarget()
    {
        followTarget = true;
        cityMove = false;
        if (navAgent == null)
        {
            Debug.Log(gameObject.ToString());
            navAgent = GetComponent<NavMeshAgent>();
        }
        navAgent.speed = 20;
        StartCoroutine(FindTarget());
    }

    /// <summary>
    /// Re-targets every 0.01 seconds, and ends by itself once the player is no longer in a car.
    /// </summary>
    IEnumerator FindTarget()
    {
        while (Managers.Player.status == PlayerManager.playerState.inCar)
        {
            if (stopBot == false)
            {
                navAgent.SetDestination(target.position);
                navAgent.Resume();
            }
            else
            {
                // Setting the destination to its own position and stopping keeps the car parked
                // while stopBot is set.
                navAgent.SetDestination(this.transform.position);
                navAgent.Stop();
            }
            yield return new WaitForSeconds(0.01f);
        }
    }
    void CityMove()
    {
        stopBot = false;
        followTarget = false;
        cityMove = true;
        if (navAgent == null )
        {
            Debug.Log(this.gameObject.ToString());
         navAgent = GetComponent<NavMeshAgent>();
        }
        navAgent.speed = 5;
        GameObject node = FindNode();
        nodeToFollow = node;
        // The destination is set once per call to the nearest Node found.
        navAgent.SetDestination(node.transform.position);
        navAgent.Resume();
    }
    /// <summary>
    /// Searches within radius 100 first, and adds 10 per pass until some Node-tagged collider is
    /// found. It keeps the closest of those hits.
    /// </summary>
    GameObject FindNode()
    {
        float radius = 100;
        GameObject obj = null;
        float prev_distance = float.MaxValue;
        do
        {
            Collider[] overlappedObjects = Physics.OverlapSphere(transform.position, radius);
            for (int i = 0; i < overlappedObjects.Length; i++)
            {
                if (overlappedObjects[i].CompareTag("Node"))
                {
                    if (Vector3.Distance(transform.position, overlappedObjects[i].gameObject.transform.position) < prev_distance)
                    {
                        obj = overlappedObjects[i].gameObject;
                        prev_distance = Vector3.Distance(transform.position, overlappedObjects[i].gameObject.transform.position);
                    }
                }
            }
            radius += 10;
        } while (obj == null);
        return obj;

    }
    private void OnTriggerEnter(Collider other)
    {
        // Only the car's solid collider counts; trigger colliders tagged HijackedCar are ignored.
        if (other.CompareTag("HijackedCar") && !other.isTrigger)
        {
            stopBot = true;
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("HijackedCar"))
        {
            if (!other.isTrigger)
            {
                stopBot = false;
            }
        }
    }

}
