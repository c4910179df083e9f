// Stand-in for the Unity engine: the frame loop, the plain box physics and the scene loading
// that the scripts rely on. The example hands it the build list of scenes and drives the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float Step = 0.02f;
        internal static List<(string name, Action build)> scenes;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int active;
        public static bool quit;
        internal static int? pending;
        internal static double time;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Starts the program: stored settings are read back and build index 0 is loaded.</summary>
        public static void Boot(List<(string name, Action build)> buildList)
        {
            scenes = buildList;
            quit = false;
            time = 0;
            Time.timeScale = 1f;
            PlayerPrefs.Load();
            Load(0);
        }

        public static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>One frame of 0.02 s holding these keys; pressed says they went down this frame.</summary>
        public static void Frame(IEnumerable<KeyCode> keys, bool pressed)
        {
            held = new HashSet<KeyCode>(keys);
            down = pressed ? held : new HashSet<KeyCode>();
            // Awake waits for the next Frame here, even for copies made by Instantiate, whereas
            // Unity calls Awake during Instantiate.
            foreach (var b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
            time += Time.deltaTime;
            // Physics runs exactly once per frame here, whereas Unity may run FixedUpdate several
            // times in a frame or not at all.
            if (Time.timeScale > 0) { Each("FixedUpdate"); Physics(); }
            Each("Update");
            Event.current = new Event { isKey = down.Count > 0, keyCode = down.FirstOrDefault() };
            Each("OnGUI");
            foreach (var i in invokes.Where(i => i.due <= time + 1e-4).ToList())
                if (invokes.Remove(i)) Call(i.target, i.method);
            foreach (var a in Live().SelectMany(g => g.components).OfType<Animation>()) a.Advance();
            if (pending is int index) Load(index);
        }

        internal static void Load(int index)
        {
            pending = null;
            invokes.Clear();
            touching.Clear();
            objects = new List<GameObject>();
            active = index;
            scenes[index].build();
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Each(string method)
        {
            foreach (var b in Behaviours())
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
        }

        /// <summary>Calls a callback by name, as Unity does; an exception is one line on stderr.</summary>
        static void Call(MonoBehaviour target, string method, object argument = null)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message} in {target.GetType().Name}.{method}");
            }
        }

        /// <summary>Collision and trigger messages go to every script of the object, as in Unity.</summary>
        static void Send(Collider to, string method, object argument)
        {
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, method, argument);
        }

        static void Physics()
        {
            foreach (var rb in Live().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null))
            {
                var size = rb.GetComponent<Collider>()?.size.y ?? 0;
                rb.lastBottom = rb.transform.position.y - size / 2;
                rb.velocity.y -= 9.81f * Step;
                rb.velocity = rb.velocity * Math.Max(0, 1 - rb.drag * Step);
                rb.transform.position += rb.velocity * Step;
            }
            var colliders = Live().Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
                    if (ra == null && rb == null || !Overlap(a, b)) continue;
                    // Only OnTriggerStay is sent here. Unity also sends OnTriggerEnter and
                    // OnTriggerExit, and this stub never sends OnCollisionExit.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTriggerStay", b);
                        Send(b, "OnTriggerStay", a);
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Send(a, "OnCollisionEnter", new Collision { collider = b });
                        Send(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                    // Two overlapping Rigidbodies are not pushed apart here as Unity would push
                    // them; only a body landing on a static collider is stopped.
                    if (rb == null) Rest(ra, b);
                    if (ra == null) Rest(rb, a);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2
                && Math.Abs(p.z - q.z) < (a.size.z + b.size.z) / 2;
        }

        /// <summary>A body that came down onto a collider without a Rigidbody stands on its top.</summary>
        static void Rest(Rigidbody body, Collider ground)
        {
            float top = ground.transform.position.y + ground.size.y / 2;
            if (body.lastBottom < top - 0.01f) return;
            body.transform.position.y = top + body.GetComponent<Collider>().size.y / 2;
            body.velocity.y = Math.Max(0, body.velocity.y);
        }
    }
}
