// A stand-in for the Unity engine, not the engine: its own part, which the scripts don't call
// but need: the scene, the frame step, trigger contacts, Invoke, and the end of the frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The GameObjects in play; a prefab is taken out of it by its host.
        public static List<GameObject> scene = new List<GameObject>();
        // The scene that LoadScene asked for, kept for the host to read.
        public static string sceneAsked;
        internal static string load;
        internal static double time;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<(MonoBehaviour b, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void Clear()
        {
            foreach (var g in scene) Gone(g);
            scene.Clear();
            contacts.Clear();
            invokes.Clear();
            doomed.Clear();
            held.Clear();
            load = sceneAsked = null;
            time = 0;
        }

        // One frame with these keys held: Start before a behaviour's first Update, Update, trigger
        // contacts, Invokes whose time has come, then Destroy and LoadScene take effect.
        public static void Step(params KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            var all = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in all)
                if (b.gameObject.active && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in all)
                if (b.gameObject.active && b.started) Send(b, "Update");
            Touch();
            time += Time.deltaTime;
            foreach (var i in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(i);
                if (i.b) Send(i.b, i.method);
            }
            foreach (var o in doomed)
            {
                scene.Remove(o as GameObject);
                Gone(o);
            }
            doomed.Clear();
            if (load == null) return;
            var asked = load;
            Clear();
            sceneAsked = asked;
        }

        static void Gone(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g) g.components.ForEach(c => c.destroyed = true);
        }

        // Each collider is a circle; when two active ones begin to overlap, both objects are told, once.
        static void Touch()
        {
            var cols = scene.Where(g => g.active).SelectMany(g => g.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], c = cols[j];
                    Vector3 p = a.transform.position, q = c.transform.position;
                    float dx = p.x - q.x, dy = p.y - q.y, r = a.radius + c.radius;
                    if (dx * dx + dy * dy >= r * r) continue;
                    now.Add((a, c));
                    if (contacts.Contains((a, c))) continue;
                    Tell(a.gameObject, c);
                    Tell(c.gameObject, a);
                }
            contacts = now;
        }

        static void Tell(GameObject g, Collider2D other)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (g.active) Send(b, "OnTriggerEnter2D", other);
        }

        // Start, Update and the messages are private and found by name; what a script throws is
        // written to standard error and the frame goes on, as Unity logs it.
        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Console.Error.WriteLine($"{b.GetType().Name}.{method}: {e.InnerException.Message}"); }
        }
    }
}
