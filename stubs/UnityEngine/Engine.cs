// Stand-in for the Unity engine's player loop (a host program, not rebuilt): the host boots it, steps
// frames and quits it; each step runs Awake, Start, FixedUpdate, Update, Invokes, coroutines and
// Destroys (with OnDestroy), as the engine does for a loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public IEnumerator routine;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> coroutines = new List<Pending>();
        static readonly List<Object> toDestroy = new List<Object>();
        static int frame;

        /// <summary>Invokes every static method marked [RuntimeInitializeOnLoadMethod] in the game assembly.</summary>
        public static void Boot()
        {
            foreach (MethodInfo m in typeof(Engine).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) m.Invoke(null, null);
            }
        }

        /// <summary>One frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            // Awake waits for the next Step and runs for every component on an active object,
            // enabled or not; Unity calls it as soon as an active object is created or first
            // activated.
            foreach (MonoBehaviour b in Behaviours(b => !b.awoken))
            {
                if (!b || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Behaviours(b => b.awoken && !b.started && b.enabled))
            {
                if (!Live(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per Step whatever dt is, whereas Unity runs it zero or
            // more times per frame on its fixed timestep.
            foreach (MonoBehaviour b in Behaviours(b => b.started && b.enabled)) if (Live(b)) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Behaviours(b => b.started && b.enabled)) if (Live(b)) Call(b, "Update");
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToList())
            {
                invokes.Remove(p);
                if (p.owner) Call(p.owner, p.method);
            }
            foreach (Pending p in coroutines.ToList())
            {
                coroutines.Remove(p);
                if (p.owner && p.frame < frame) Resume(p);
                else if (p.owner) coroutines.Add(p);
            }
            foreach (Object o in toDestroy.ToList()) Remove(o);
            toDestroy.Clear();
            Input.EndFrame();
        }

        /// <summary>Sends OnApplicationQuit to every behaviour.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Call(b, "OnApplicationQuit");
        }

        /// <summary>Unloads the scene and sets the clock back, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Call(b, "OnDestroy");
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.SetPointer(false, new Vector2());
            Input.EndFrame();
            PlayerPrefs.Unload();
        }

        static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> filter)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(filter).ToList();
        }

        static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Resume(Pending p)
        {
            object wait = p.routine.Current;
            if (wait is WaitForSeconds && Time.time < ((WaitForSeconds)wait).until)
            {
                coroutines.Add(p);
                return;
            }
            bool more;
            try
            {
                more = p.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            if (!more) return;
            if (p.routine.Current is WaitForSeconds) ((WaitForSeconds)p.routine.Current).until = Time.time + ((WaitForSeconds)p.routine.Current).seconds;
            p.frame = frame;
            coroutines.Add(p);
        }

        internal static void QueueDestroy(Object o) { toDestroy.Add(o); }

        static void Remove(Object o)
        {
            Component c = o as Component;
            if (c != null)
            {
                if (c is MonoBehaviour) Call((MonoBehaviour)c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            foreach (Transform child in g.transform) Remove(child.gameObject);
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) Call(b, "OnDestroy");
            g.transform.parent = null;
            g.destroyed = true;
            foreach (Component part in g.components) part.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>Calls a method by name, any visibility; with a value, a one-parameter method gets it.</summary>
        internal static void Call(MonoBehaviour b, string name, object value = null)
        {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length == (value == null ? 0 : 1)).FirstOrDefault();
                if (m == null) continue;
                try
                {
                    m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// There is no timeScale and no cap on deltaTime here: time advances by exactly the dt
        /// passed to Step, unlike Unity, where timeScale scales both and maximumDeltaTime caps the
        /// step.
        /// </summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
