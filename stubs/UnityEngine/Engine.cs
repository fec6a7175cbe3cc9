// Stand-in for the Unity engine, not Unity itself: the host's side, which loads a scene's root
// objects, runs frames (Start, physics, Update, then destruction) and sends the scripts' messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The log: printed lines, sounds, particles, ads and exceptions from callbacks.
        /// </summary>
        public static TextWriter log = Console.Error;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Log(string line) => log.WriteLine(line);

        public static void Log(Exception e) => Log(e.GetType().Name + ": " + e.Message);

        /// <summary>
        /// Replaces the scene with these root objects; time starts again at zero.
        /// </summary>
        public static void Load(params GameObject[] scene)
        {
            roots.Clear();
            destroyed.Clear();
            Physics2D.touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            Random.InitState(0);
            foreach (GameObject g in scene) AddRoot(g);
        }

        /// <summary>
        /// The active objects of the scene, parents before their children.
        /// </summary>
        public static List<GameObject> Scene() => roots.ToArray().SelectMany(r => r.Tree()).Where(g => g.activeInHierarchy).ToList();

        internal static void AddRoot(GameObject g)
        {
            g.root = true;
            roots.Add(g);
            if (g.activeSelf) Activate(g);
        }

        internal static void Activate(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                if (b.enabled && g.activeInHierarchy) Send(b, "OnEnable");
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
        }

        /// <summary>
        /// One frame of 1/60 s times Time.timeScale, with the touches set in Input.touches.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start");
            }
            Physics2D.Step();
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (GameObject g in destroyed.ToArray())
            {
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                roots.Remove(g);
                g.transform.parentT = null;
                g.root = false;
            }
            destroyed.Clear();
        }

        /// <summary>
        /// Calls the message method of that name, private ones too; an exception is logged and the
        /// frame goes on.
        /// </summary>
        internal static void Send(Component c, string name, object arg = null)
        {
            Type t = c.GetType();
            if (!methods.TryGetValue((t, name), out MethodInfo m))
                methods[(t, name)] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(c, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }
    }
}
