// Stand-in for Unity's player loop (not Unity API): scenes built by name, the frame loop (Awake,
// Start, FixedUpdate, Update), Invoke timers and coroutines on scaled time, and keys. The start and
// the tests drive the engine through this class; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The fixed time of one frame, in seconds.</summary>
        public const float Step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quit;
        internal static string pending;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;
        internal static double now;

        /// <summary>An Invoke (method) or a coroutine (routine), due at a scaled time and frame.</summary>
        class Timer
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double at;
            public float repeat;
            public int frame;
        }

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>The old scene's objects (OnDestroy where awoken), coroutines and invokes go; the
        /// builder makes the new one.</summary>
        public static void Load(string sceneName)
        {
            pending = null;
            if (!builders.TryGetValue(sceneName, out var build))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            foreach (var b in behaviours.Where(b => b.awoken).ToArray()) Send(b, "OnDestroy", null, out _);
            objects.Clear();
            behaviours.Clear();
            timers.Clear();
            loading.Clear();
            scene = sceneName;
            Debug.Log("scene " + sceneName);
            building = true;
            build();
            building = false;
            Awaken();
        }

        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>A fresh program start, for tests: time, keys, sound, the ad service and the sticks.</summary>
        public static void Reset()
        {
            Time.timeScale = 1;
            keys.Clear();
            quit = false;
            AudioListener.pause = false;
            admob.Admob.instance = null;
            TouchControlsKit.InputManager.axes.Clear();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            now += Time.deltaTime;
            foreach (var b in Live(false))
            {
                b.started = true;
                if (Send(b, "Start", null, out object result) && result is IEnumerator routine) StartCoroutine(b, routine);
            }
            if (Time.timeScale > 0)
                foreach (var b in Live(true)) Send(b, "FixedUpdate", null, out _);
            foreach (var b in Live(true)) Send(b, "Update", null, out _);
            foreach (var t in timers.ToArray())
            {
                if (!timers.Contains(t) || t.frame > frame || t.at > now) continue;
                if (t.routine != null) Resume(t);
                else
                {
                    if (t.repeat > 0) t.at += t.repeat;
                    else timers.Remove(t);
                    Send(t.owner, t.method, null, out _);
                }
            }
            foreach (var operation in loading.ToArray())
            {
                if (operation.progress < 0.9f) operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                else
                {
                    operation.isDone = true;
                    loading.Remove(operation);
                    pending = operation.scene;
                }
            }
            keys.Clear();
            if (pending != null) Load(pending);
        }

        static IEnumerable<MonoBehaviour> Live(bool started) =>
            behaviours.ToArray().Where(b => b.started == started && b.enabled && b.gameObject.activeInHierarchy);

        internal static void Added(MonoBehaviour b)
        {
            behaviours.Add(b);
            Awaken();
        }

        /// <summary>Awake, once, for each behaviour whose object is active; after the build while a scene loads.</summary>
        internal static void Awaken()
        {
            if (building) return;
            foreach (var b in behaviours.ToArray())
            {
                if (b.awoken || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                Send(b, "Awake", null, out _);
            }
        }

        /// <summary>Coroutines end with their object; invokes go on.</summary>
        internal static void Deactivated() => timers.RemoveAll(t => t.routine != null && !t.owner.gameObject.activeInHierarchy);

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat) =>
            timers.Add(new Timer { owner = owner, method = method, at = now + time, repeat = repeat });

        /// <summary>Runs at once to the first yield: null or 0 waits a frame, WaitForSeconds scaled time.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return;
            }
            var timer = new Timer { owner = owner, routine = routine };
            timers.Add(timer);
            Resume(timer);
        }

        static void Resume(Timer t)
        {
            try
            {
                if (!t.routine.MoveNext())
                {
                    timers.Remove(t);
                    return;
                }
            }
            catch (Exception e)
            {
                timers.Remove(t);
                Report(e);
                return;
            }
            t.frame = frame + 1;
            t.at = t.routine.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }

        /// <summary>Calls a message by its exact name, private or public, as Unity does. An
        /// exception in a script is printed and the game goes on.</summary>
        internal static bool Send(MonoBehaviour target, string name, object value, out object result)
        {
            result = null;
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            try
            {
                result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        static void Report(Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
    }
}
