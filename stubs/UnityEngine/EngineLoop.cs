// Stand-in for the Unity engine's player loop (engine not rebuilt): the host loads a scene in code and runs frames of 1/60 s.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        static readonly Dictionary<(Type, string), (MethodInfo, bool)> messages = new Dictionary<(Type, string), (MethodInfo, bool)>();
        static List<Action> posted = new List<Action>();
        static bool loading;
        static double fixedTime;

        public static bool QuitRequested;
        public static List<GameObject> SceneObjects => new List<GameObject>(scene);

        public static void BeginLoad() => loading = true;

        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject g in scene.ToArray()) RefreshComponents(g);
        }

        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            scene.Remove(go);
            foreach (Transform t in go.transform.children) Prefab(t.go);
            return go;
        }

        public static void Frame()
        {
            Time.NextFrame();
            Input.NextFrame();
            for (fixedTime += Time.deltaTime; fixedTime >= 0.02 - 1e-6; fixedTime -= 0.02)
            {
                Starts();
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Physics2D.Simulate();
                Time.inFixed = false;
            }
            List<Action> actions = posted;
            posted = new List<Action>();
            foreach (Action a in actions) Try(a);
            Starts();
            Broadcast("Update");
            Coroutine.Resume(false);
            foreach (Func<bool> tick in tickers.ToArray())
            {
                bool keep = false;
                Try(() => keep = tick());
                if (!keep) tickers.Remove(tick);
            }
            Broadcast("LateUpdate");
            Coroutine.Resume(true);
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (o.destroyed) continue;
                // Destroying a Transform component is silently skipped in this stub, whereas Unity
                // refuses it and logs an error asking for the game object to be destroyed instead.
                if (o is GameObject g) { g.transform.p?.children.Remove(g.transform); Kill(g); }
                else if (o is Component c && !(c is Transform)) { Kill(c); c.go.components.Remove(c); }
            }
            Input.EndFrame();
        }

        public static void Wait(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds * 60); i > 0 && !QuitRequested; i--) Frame();
        }

        public static void Post(Action action) => posted.Add(action);
        public static void AddTicker(Func<bool> tick) => tickers.Add(tick);
        public static void Send(string message, params object[] args) => ForScripts(b => Call(b, message, args));
        public static void Device(string line) => Console.Out.WriteLine(line);

        public static void Quit()
        {
            Send("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        static void Starts() => ForScripts(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
        static void Broadcast(string message) => ForScripts(b => { if (b.started) Call(b, message); });

        // Enabled scripts on active scene objects, in creation order; objects and components added meanwhile wait.
        static void ForScripts(Action<MonoBehaviour> act)
        {
            for (int i = 0, n = scene.Count; i < n && i < scene.Count; i++)
            {
                GameObject g = scene[i];
                if (!g.activeInHierarchy) continue;
                for (int j = 0, m = g.components.Count; j < m && j < g.components.Count; j++)
                    if (g.components[j] is MonoBehaviour b && b.live) act(b);
            }
        }

        // The most-derived declaration of the message is the one called.
        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out var found))
            {
                for (Type t = type; found.Item1 == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (m.Name == message) { found = (m, m.GetParameters().Length > 0); break; }
                messages[(type, message)] = found;
            }
            if (found.Item1 == null) return;
            // A message method that returns IEnumerator, such as a Start written as a coroutine,
            // only creates its iterator here, so none of its body runs; Unity starts such a Start
            // as a coroutine.
            try { found.Item1.Invoke(b, found.Item2 ? args : null); }
            catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e); }
        }

        internal static void Refresh(GameObject g)
        {
            RefreshComponents(g);
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.go);
        }

        static void RefreshComponents(GameObject g)
        {
            for (int i = 0, n = g.components.Count; i < n && i < g.components.Count; i++) Refresh(g.components[i]);
        }

        // Brings a script in line with its object's state: Awake once when first active, then OnEnable/OnDisable.
        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed || loading || b.go.prefab) return;
            bool active = b.go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                active = b.go.activeInHierarchy;
            }
            bool live = active && b.enabled && !b.destroyed;
            if (live != b.live)
            {
                b.live = live;
                Call(b, live ? "OnEnable" : "OnDisable");
            }
            if (!active) Coroutine.Stop(b);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.go);
            foreach (Component c in g.components.ToArray()) Kill(c);
            g.destroyed = true;
            scene.Remove(g);
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                Coroutine.Stop(b);
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        static void Try(Action a)
        {
            try { a(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }
}
