// Stand-in for the Unity engine's player loop, time, prefs (kept in memory), randomness and scene
// loading. Engine is the stand-in's own: the host sets BuildScene and runs frames with Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frame = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// Set by the host: builds the objects of the named scene.
        /// </summary>
        public static Action<string> BuildScene;
        internal static bool loading;
        internal static readonly List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public bool invoke;
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body, bool invoke)
        {
            Routine routine = new Routine { owner = owner, body = body, invoke = invoke };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>
        /// null waits a frame; WaitForSeconds waits that much scaled time.
        /// </summary>
        static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                WaitForSeconds wait = routine.body.Current as WaitForSeconds;
                routine.wait = wait == null ? 0 : wait.seconds;
            }
            else
            {
                routines.Remove(routine);
            }
        }

        /// <summary>
        /// Runs frames of 0.02 s for that long, one at least: Start, Update, coroutines, LateUpdate.
        /// </summary>
        public static void Run(float seconds)
        {
            // Time moves in fixed 0.02 s frames, unlike Unity's varying frame time: Run(1) gives
            // 50 frames, and Run(0.01) rounds to 0 yet still runs one.
            for (int i = Math.Max(1, (int)Math.Round(seconds / frame)); i > 0; i--)
            {
                Time.unscaledDeltaTime = frame;
                Time.deltaTime = frame * Time.timeScale;
                foreach (MonoBehaviour behaviour in Live())
                    if (!behaviour.started && Alive(behaviour))
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                Send("Update");
                foreach (Routine routine in routines.ToArray())
                    if (routines.Contains(routine) && (routine.wait -= Time.deltaTime) <= 0)
                        Step(routine);
                Send("LateUpdate");
            }
        }

        static MonoBehaviour[] Live()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.awoken).ToArray();
        }

        /// <summary>
        /// Only the object's own flag counts, so a shown child of a hidden parent keeps getting
        /// updates, unlike Unity, where an inactive parent stops its children.
        /// </summary>
        static bool Alive(MonoBehaviour behaviour)
        {
            return behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed;
        }

        static void Send(string method)
        {
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.started && Alive(behaviour))
                    behaviour.Call(method);
        }

        /// <summary>
        /// The old scene's objects get OnDisable and OnDestroy, then the host builds the new one,
        /// whose shown objects then get Awake and OnEnable.
        /// </summary>
        internal static void Load(string sceneName)
        {
            GameObject[] old = objects.ToArray();
            foreach (GameObject o in old)
                if (o.activeSelf)
                    o.Each("OnDisable");
            foreach (GameObject o in old)
            {
                o.Each("OnDestroy");
                o.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            loading = true;
            BuildScene(sceneName);
            loading = false;
            foreach (GameObject o in objects.ToArray())
                if (o.activeSelf)
                    o.Enable();
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Draws nothing, while Unity draws gizmos only in the editor's views.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        /// <summary>
        /// Does nothing, while Unity's Save writes the prefs to disk.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = random.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // Loads at once, inside the call, while Unity completes a LoadScene load in the next
            // frame.
            Engine.Load(sceneName);
        }
    }
}
