// The host's side of the game engine's stand-in (the engine is a host these machines lack): what the
// engine's player does around the scripts. The example and the tests make objects, set input, register
// scene builders and step frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NV = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Scene builders by build index, as the build settings list scenes; an index with none is empty.
        /// </summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<int> buttons = new HashSet<int>();
        /// <summary>
        /// Keys pressed this frame; cleared when the frame ends.
        /// </summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static int frame { get; private set; }
        public static bool quitting { get; internal set; }

        internal static int scene;
        internal static int? pendingScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        internal static readonly List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public float due, rate;
            public int frame;
        }

        /// <summary>
        /// A template (prefab): an object outside any scene, that gets no messages and is copied by Instantiate.
        /// </summary>
        public static GameObject Template(string name) => new GameObject(name, true);

        public static IEnumerable<GameObject> roots => Live().Where(g => g.transform.parent == null);

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene).ToList();

        /// <summary>
        /// Starts the game anew at a scene, as launching the player does.
        /// </summary>
        public static void Start(int sceneBuildIndex)
        {
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            invokes.Clear();
            touching.Clear();
            axes.Clear();
            buttons.Clear();
            keysDown.Clear();
            Time.timeScale = 1;
            Time.now = Time.real = frame = 0;
            quitting = false;
            pendingScene = null;
            Load(sceneBuildIndex);
        }

        /// <summary>
        /// One frame of 1/60 s: Awake and OnEnable, Start, physics and triggers, Update, coroutines and
        /// invokes, then the end of the frame, where destroys and a scene load take effect.
        /// </summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60;
            Time.now += Time.deltaTime;
            Time.real += 1 / 60f;
            foreach (Component c in Components().Where(c => !c.awoken))
            {
                c.awoken = true;
                c.Send("Awake");
                c.Send("OnEnable");
            }
            foreach (Component c in Components().Where(c => c.awoken && !c.started))
            {
                c.started = true;
                c.Send("Start");
            }
            Roll();
            Triggers();
            foreach (Component c in Components().Where(c => c.started))
            {
                if (c.gameObject.activeInHierarchy)
                {
                    c.Send("Update");
                }
            }
            routines.RemoveAll(r => !r.owner.gameObject.inScene);
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.frame < frame && r.due <= Time.now)
                {
                    Resume(r);
                }
            }
            invokes.RemoveAll(r => !r.owner.gameObject.inScene);
            foreach (Routine r in invokes.ToList())
            {
                while (invokes.Contains(r) && r.due <= Time.now)
                {
                    r.due += r.rate;
                    r.owner.Send(r.method);
                }
            }
            foreach (var d in destroys.Where(d => d.due <= Time.now).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            if (pendingScene is int index)
            {
                pendingScene = null;
                Load(index);
            }
            keysDown.Clear();
        }

        /// <summary>
        /// The components of live, active scene objects, in the order the objects were made.
        /// </summary>
        internal static List<Component> Components() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();

        /// <summary>
        /// Runs a coroutine to its next yield; it waits there at least until the next frame.
        /// </summary>
        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (r.body.MoveNext())
            {
                r.frame = frame;
                r.due = Time.now + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
                routines.Add(r);
            }
        }

        /// <summary>
        /// Sends OnEnable or OnDisable to the woken components of an object and its active children.
        /// </summary>
        internal static void Toggle(GameObject g, string message)
        {
            foreach (Component c in g.components.Where(c => c.awoken).ToList())
            {
                c.Send(message);
            }
            foreach (Transform child in g.transform.children.Where(t => t.gameObject.activeSelf).ToList())
            {
                Toggle(child.gameObject, message);
            }
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            foreach (Component c in g.components.Where(c => c.awoken && g.activeInHierarchy))
            {
                c.Send("OnDisable");
            }
            g.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        static void Load(int index)
        {
            foreach (GameObject g in roots.Where(g => !g.kept).ToList())
            {
                Remove(g);
            }
            scene = index;
            if (scenes.TryGetValue(index, out Action build))
            {
                build();
            }
        }

        static void Roll()
        {
            foreach (Rigidbody body in Components().OfType<Rigidbody>())
            {
                NV spin = body.angularVelocity;
                float speed = spin.Length(), dt = Time.deltaTime;
                if (speed > 0)
                {
                    float radius = body.GetComponent<Collider>()?.radius ?? 0.5f;
                    body.transform.rotation = new Quaternion(NQ.CreateFromAxisAngle(spin / speed, speed * dt) * body.transform.rotation.q);
                    body.transform.position += new Vector3(NV.Cross(spin, NV.UnitY) * radius * dt);
                }
            }
        }

        /// <summary>
        /// Sends OnTriggerEnter to every script of both objects when two colliders begin to overlap.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = Components().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider a, Collider b)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (Collider, Collider) pair = (colliders[i], colliders[j]);
                    if (Vector3.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].radius + colliders[j].radius
                        && now.Add(pair) && !touching.Contains(pair))
                    {
                        entered.Add(pair);
                    }
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        static void Tell(Collider self, Collider other)
        {
            foreach (Component c in self.gameObject.components.Where(c => c.awoken).ToList())
            {
                c.Send("OnTriggerEnter", other);
            }
        }
    }
}
