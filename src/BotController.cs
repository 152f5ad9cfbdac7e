/*
 * Keeps a pool-backed population of AI cars around the player. After Init, a coroutine wakes every
 * respawn_cd seconds, returns far-away cars to the MonoPull pool and spawns at most one new car
 * while below max_objects. A spawn point is a random ground hit near the player whose layer
 * matches a BotSet, and that BotSet supplies the pool key. Each pooled GameObject gets one
 * NPCNode, kept in all_inited_npc, so CarAI handlers are subscribed once even when the object is
 * reused. CarAI destroy, detach and attach events return cars to the pool or are re-raised as this
 * controller's events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class BotController : MonoBehaviour
{
    /// <summary>
    /// The spawn ray starts this far above the player, so the 1500-unit ray in GetRndSpawnPosition
    /// reaches ground down to 500 units below the player.
    /// </summary>
    const float _aux_height = 1000f;

    #region Fields

    public GameObject[] nodes;

    public float max_spawn_radius;
    public float min_spawn_radius;
    /// <summary>
    /// Squared distance, compared directly with SqrMagnitude so no square root is taken; a value of
    /// 10000 means 100 units.
    /// </summary>
    public float destroy_radius_sqr;

    public int max_objects;
    public float respawn_cd;
    public LayerMask layer_mask;
    public BotSet[] setOfBot;
    MonoPull pull;
    /// <summary>
    /// Cars currently out in the world; entries leave this list whenever they are returned to the
    /// pool.
    /// </summary>
    List<NPCNode> objects_spawned;
    /// <summary>
    /// Every node ever created, including ones whose object is back in the pool, so a reused object
    /// finds its old node.
    /// </summary>
    List<NPCNode> all_inited_npc;

    public Transform player;
    BotSet currentBotSet;
    Dictionary<int, BotSet> botSetDictionary;
    #endregion

    #region Events
    public event Action<CarAI> OnDeath;
    public event Action<CarAI> OnInit;
    public event Action<CarAI> OnSpawn;
    public event Action<CarAI> OnEated;
    #endregion

    /// <summary>
    /// The coroutine is started before the dictionary is filled, but it first waits respawn_cd
    /// seconds, so botSetDictionary exists before the first Spawn.
    /// </summary>
    public void Init()
    {
        nodes = GameObject.FindGameObjectsWithTag("Node");
        objects_spawned = new List<NPCNode>();
        all_inited_npc = new List<NPCNode>();
        pull = MonoPull.Instance;
        player = Managers.Player.player.transform;
        StartCoroutine("cr_SpawnCD");
        FillSetOfBotDictionary();
    }

    void FillSetOfBotDictionary()
    {
        botSetDictionary = new Dictionary<int, BotSet>();
        foreach (BotSet botSet in setOfBot)
        {
            // Keyed by the layer of objectWithAllowedLayer; two BotSets on the same layer make
            // Dictionary.Add throw.
            botSetDictionary.Add(botSet.objectWithAllowedLayer.layer, botSet);
        }

    }

    public List<CarAI> GetSpawnedObjects()
    {
        return (from i in objects_spawned select i.NPC).ToList();
    }

    IEnumerator cr_SpawnCD()
    {
        var wfs = new WaitForSeconds(respawn_cd);

        while (true)
        {
            yield return wfs;
            // Walks backwards because ReturnInPull removes the entry from objects_spawned during
            // the loop.
            for (int i = objects_spawned.Count - 1; i >= 0; i--)
                if (Vector3.SqrMagnitude(objects_spawned[i].position - player.position) > destroy_radius_sqr)
                    if(!objects_spawned[i].NPC.dontDestroy)
                      ReturnInPull(objects_spawned[i]);

            // Spawns at most one car per tick, so the population refills gradually.
            if (objects_spawned.Count < max_objects)
                Spawn();
        }
    }

    void ReturnInPull(NPCNode node) { pull.Return(node.obj, node.pull_key); objects_spawned.Remove(node); }

    void Spawn()
    {
        bool error;
        // Picking the position first also sets currentBotSet, which GetRndObject reads on the next
        // step.
        var pos = GetRndSpawnPosition(out error);

        if (error)
            return;

        string rnd_key = GetRndObject();
        var obj = pull.Pop(rnd_key);
        obj.transform.position = pos;
        var ai = obj.GetComponent<CarAI>();
        // A node is created only the first time a pooled object comes out. OnInit therefore fires
        // once per object, while OnSpawn fires on every spawn.
        var node = all_inited_npc.Find(x => x.obj == obj);

        if (node == null)
        {
            node = new NPCNode(obj, rnd_key);
            all_inited_npc.Add(node);
            ai.OnDestroy += OnNPCDestroy;
            ai.OnDetached += OnNPCDie;
            ai.OnAttached += OnNPCEaten;
            node.inited = true;

            if (OnInit != null)
                OnInit(ai);
        }
        objects_spawned.Add(node);
        ai.Init();

        if (OnSpawn != null)
            OnSpawn(ai);

    }

    public void OnNPCEaten(CarAI sender)
    {
        // Cars no longer in objects_spawned are ignored, so a repeated event for an already
        // returned car does not return it twice.
        var node = objects_spawned.Find(x => x.obj == sender.gameObject);

        if (node == null)
            return;

        ReturnInPull(node);

        if(OnEated!=null)
            OnEated(node.NPC);
    }

    void OnNPCDestroy(CarAI sender)
    {
        var node = objects_spawned.Find(x => x.NPC == sender);

        if (node == null)
            return;

        ReturnInPull(node);
    }

    /// <summary>
    /// Only re-raises OnDeath; the car stays spawned until another event or the distance check
    /// returns it.
    /// </summary>
    public void OnNPCDie(CarAI sender)
    {
        if (OnDeath != null)
            OnDeath(sender);
    }
    /// <summary>
    /// Returns every live car to the pool; the list is cleared once after the loop, so forward
    /// iteration is fine here.
    /// </summary>
    void Clear()
    {
        for (int i = 0; i < objects_spawned.Count; i++)
            pull.Return(objects_spawned[i].obj, objects_spawned[i].pull_key);

        objects_spawned.Clear();

    }

    /// <summary>
    /// Draws points inside max_spawn_radius and rejects those within min_spawn_radius. For example,
    /// with min 20 and max 50, a point at distance 10 is drawn again. An accepted point is dropped
    /// onto the ground by a downward ray. One counter of 100 covers all draws, including those made
    /// after rejected ray hits. When it runs out, error is set and the caller skips this spawn.
    /// </summary>
    Vector3 GetRndSpawnPosition(out bool error)
    {
        error = false;
        Vector2 rnd = new Vector2();
        bool outOfRadius = false;
        bool allowedLayer = false;
        RaycastHit hit = new RaycastHit();
        int errorCounter = 100;

        while (!allowedLayer)
        {
            while (!outOfRadius)
            {
                rnd = UnityEngine.Random.insideUnitCircle * max_spawn_radius;
                outOfRadius = rnd.x * rnd.x + rnd.y * rnd.y > min_spawn_radius * min_spawn_radius;

                errorCounter--;

                if (errorCounter <= 0)
                {
                    error = true;
                    print("Err");
                    return Vector3.zero;
                }
            }

            Vector3 vec = new Vector3(rnd.x, _aux_height, rnd.y) + player.position;
            Ray ray = new Ray(vec, -Vector3.up);

            // A miss leaves hit with a null collider, which AllowedSetOfBots rejects, so another
            // point is drawn.
            Physics.Raycast(ray, out hit, 1500f, layer_mask);

            allowedLayer = AllowedSetOfBots(hit);
            outOfRadius = false;
        }

        return hit.point;
    }

    /// <summary>
    /// Besides answering, this sets currentBotSet to the set whose layer matches the hit collider,
    /// so it must run before GetRndObject.
    /// </summary>
    bool AllowedSetOfBots(RaycastHit hit)
    {
        if (hit.collider == null)
            return false;
        foreach (BotSet botSet in botSetDictionary.Values)
        {
            if (hit.collider.gameObject.layer == botSet.objectWithAllowedLayer.layer)
            {
                currentBotSet = botSetDictionary[botSet.objectWithAllowedLayer.layer];
                return true;
            }
        }
        return false;

    }

    string GetRndObject()
    {
        // The integer Random.Range excludes its upper bound, so any index of keys can be picked.
        return currentBotSet.keys[UnityEngine.Random.Range(0, currentBotSet.keys.Length)];
    }

    /// <summary>
    /// Ties a pooled GameObject to the pool key it came from, so it goes back to the right pool.
    /// The CarAI component is looked up once, in the constructor.
    /// </summary>
    public class NPCNode
    {

        public GameObject obj;
        public string pull_key;
        CarAI npc;
        public bool inited;

        public NPCNode(GameObject obj, string pull_key)
        {
            this.obj = obj;
            this.pull_key = pull_key;
            npc = obj.GetComponent<CarAI>();
        }

        public Vector3 position { get { return obj.transform.position; } }
        public CarAI NPC { get { return npc; } }
    }

}
