// Stand-in for the Unity engine: the loaded scene and its player loop. The host builds each scene
// in code (builder), loads it and steps the game's time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public double at;
            public float repeat;
            public int frame;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<string> builder;
        public static float frameTime = 0.02f;
        internal static string pending;
        static bool loading;
        static double fixedDebt, clock, levelClock;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject target, double at)> doomed = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Unloads the scene, has the host build the named one, then enables it as a scene load does:
        /// every object exists before the first OnEnable runs.
        /// </summary>
        public static void LoadScene(string name)
        {
            Notify(Live(), false);
            objects.Clear();
            started.Clear();
            routines.Clear();
            doomed.Clear();
            pending = null;
            Application.loadedLevelName = name;
            Application.loadedLevel = Array.IndexOf(Application.levels, name);
            Time.timeSinceLevelLoad = 0f;
            levelClock = 0;
            loading = true;
            try { builder(name); }
            finally { loading = false; }
            Notify(Live(), true);
        }

        public static void LoadPending()
        {
            if (pending != null) LoadScene(pending);
        }

        /// <summary>Runs the game for the given real seconds, frame by frame.</summary>
        public static void Step(float seconds)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Frame();
        }

        static void Frame()
        {
            Input.NextFrame();
            Time.frameCount++;
            // realtimeSinceStartup moves on by frameTime each frame in this stub, unlike Unity,
            // which reads the real clock; like Unity, it ignores timeScale.
            Time.realtimeSinceStartup += frameTime;
            float delta = frameTime * Time.timeScale;
            Time.time = (float)(clock += delta);
            Time.timeSinceLevelLoad = (float)(levelClock += delta);
            foreach (var b in Scripts().Where(b => started.Add(b)))
                if (Send(b, "Start") is IEnumerator steps) Resume(new Routine { owner = b, steps = steps });
            for (fixedDebt += delta; fixedDebt >= Time.fixedDeltaTime - 1e-6; fixedDebt -= Time.fixedDeltaTime)
            {
                // Time.time keeps the frame's value during FixedUpdate in this stub, unlike Unity,
                // which gives the fixed-step time there.
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()))
                    body.Move(Time.fixedDeltaTime);
            }
            Time.deltaTime = delta;
            Each("Update");
            foreach (var r in routines.ToList().Where(r => Time.time >= r.at && r.frame < Time.frameCount))
            {
                if (r.method == null) Resume(r);
                else
                {
                    if (r.repeat < 0) routines.Remove(r);
                    else r.at += r.repeat;
                    if (r.owner) Send(r.owner, r.method);
                }
            }
            Each("LateUpdate");
            foreach (var d in doomed.Where(d => Time.time >= d.at).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            LoadPending();
        }

        static List<MonoBehaviour> Scripts() => Live().OfType<MonoBehaviour>().ToList();
        static List<Behaviour> Live() => objects.Where(g => g.transform.parent == null).SelectMany(g => g.Live()).ToList();

        static void Each(string message)
        {
            foreach (var b in Scripts().Where(started.Contains))
                if (b.isActiveAndEnabled) Send(b, message);
        }

        // A coroutine runs up to its next yield: null waits a frame, WaitForSeconds game time.
        static void Resume(Routine r)
        {
            routines.Remove(r);
            if (!r.owner.gameObject.activeInHierarchy || !r.steps.MoveNext()) return;
            // Any yielded value other than WaitForSeconds waits one frame in this stub, unlike
            // Unity, where yielding a nested coroutine waits until it finishes.
            r.at = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0f);
            r.frame = Time.frameCount;
            routines.Add(r);
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat) =>
            routines.Add(new Routine { owner = owner, method = method, at = Time.time + time, repeat = repeat, frame = -1 });

        internal static void Destroy(GameObject target, float t) => doomed.Add((target, Time.time + t));

        /// <summary>
        /// Destroying sends OnDisable but no OnDestroy in this stub, unlike Unity, which also calls
        /// OnDestroy on the destroyed scripts.
        /// </summary>
        static void Kill(GameObject target)
        {
            Notify(target.Live(), false);
            foreach (var g in target.Hierarchy().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            target.transform.parent?.children.Remove(target.transform);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static void Notify(IEnumerable<Behaviour> behaviours, bool enabled)
        {
            if (loading) return;
            foreach (var b in behaviours.ToList()) Send(b, enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>Calls a message method, private ones too, as Unity does; a missing one is skipped.</summary>
        internal static object Send(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try
            {
                return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{target.GetType().Name}.{method}: {e}");
                return null;
            }
        }
    }
}
