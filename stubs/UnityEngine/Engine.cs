// Stand-in of the game engine's core, not the engine: objects, components, messages, coroutines,
// scenes and the frame loop, with only what the game's scripts call and what the host needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add((obj as GameObject, Engine.frame + Engine.Steps(t)));
        }

        /// <summary>
        /// This stub keeps the root of whatever object is passed, while Unity keeps only a root
        /// object and ignores a child with a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// Copies the object with its children and components; the copies' fields that pointed at
        /// parts of the original point at the copy's own parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
            {
                for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(b) is Object o && map.TryGetValue(o, out Object mine))
                        {
                            f.SetValue(b, mine);
                        }
                    }
                }
            }
            if (copy.activeInHierarchy)
            {
                Engine.Enable(copy);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.position = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                // MemberwiseClone copies every field, private and unserialized ones too, and
                // leaves arrays and lists shared with the original. Unity's Instantiate copies
                // serialized fields only and gives the copy its own arrays and lists.
                Component mine = (Component)c.MemberwiseClone();
                mine.gameObject = copy;
                if (mine is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.components.Add(mine);
                map[c] = mine;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        public int layer;

        public readonly Transform transform;

        internal bool active = true;

        internal bool kept;

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Turning an object off sends no OnDisable here, while Unity sends it to each enabled
            // script.
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // AddComponent wakes nothing in this stub, while Unity runs Awake and OnEnable at once
            // on an active object. Scripts here wake only when Load, Instantiate or SetActive
            // enables their object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;

        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }

        public void StartCoroutine(string methodName, object value)
        {
            StartCoroutine((IEnumerator)Call(methodName, value));
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Later(methodName, time));
        }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        /// <summary>Calls the script's method of that name, also a private one, if it has it.</summary>
        internal object Call(string methodName, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A message handler declared without its parameter is skipped here, while Unity also
            // calls OnCollisionEnter2D and the like when they take no parameter.
            if (m == null || m.GetParameters().Length != args.Length)
            {
                return null;
            }
            try
            {
                return m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    /// <summary>The frame loop, the scenes and what the host drives: taps, keys and contacts.</summary>
    public static class Engine
    {
        public const float step = 0.02f;

        internal static int frame;

        /// <summary>The objects of the loaded scene and those kept across loads, in creation order.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>The scenes by build index: the name and what builds the scene's objects.</summary>
        public static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();

        /// <summary>What the activity and the phone were asked to do, in order.</summary>
        public static readonly List<string> records = new List<string>();

        public static bool quit;

        public static bool tap;

        public static KeyCode? key;

        internal static SceneManagement.Scene active;

        internal static int? load;

        internal static readonly List<(GameObject g, int due)> destroys = new List<(GameObject, int)>();

        static readonly List<Routine> routines = new List<Routine>();

        static readonly List<Contact> contacts = new List<Contact>();

        class Routine
        {
            public Component owner;
            public IEnumerator it;
            public int due;
        }

        class Contact
        {
            public GameObject a, b;
            public bool trigger, begun, ended;
        }

        internal static int Steps(float seconds)
        {
            return (int)Math.Ceiling(seconds / step - 1e-4);
        }

        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            records.Clear();
            destroys.Clear();
            routines.Clear();
            contacts.Clear();
            Resources.assets.Clear();
            LayerMask.layers.RemoveRange(1, LayerMask.layers.Count - 1);
            PlayerPrefs.from = null;
            quit = tap = false;
            key = null;
            load = null;
            frame = 0;
        }

        internal static void Record(string call)
        {
            records.Add(call);
            Console.WriteLine(call);
        }

        /// <summary>Destroys every object that is not kept and builds the scene of that index.</summary>
        public static void Load(int index)
        {
            foreach (GameObject g in objects.ToList())
            {
                if (!g.transform.root.gameObject.kept)
                {
                    DestroyNow(g);
                }
            }
            active = new SceneManagement.Scene { name = scenes[index].name, buildIndex = index };
            int first = objects.Count;
            scenes[index].build();
            foreach (GameObject g in objects.Skip(first).ToList())
            {
                if (g.transform.parent == null && g.activeSelf)
                {
                    Enable(g);
                }
            }
        }

        internal static void Enable(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
                b.Call("OnEnable");
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Enable(child.gameObject);
                }
            }
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            g.destroyed = g.transform.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.gameObject.activeInHierarchy)
                {
                    b.Call(message);
                }
            }
        }

        static void Message(GameObject g, string message, object arg)
        {
            if (!g.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                b.Call(message, arg);
            }
        }

        internal static void Run(Component owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, it = routine };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            bool more;
            try
            {
                more = r.owner.gameObject.activeInHierarchy && r.it.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (more)
            {
                r.due = frame + (r.it.Current is WaitForSeconds w ? Steps(w.seconds) : 1);
            }
            else
            {
                routines.Remove(r);
            }
        }

        /// <summary>A and B start touching: a trigger contact if either collider is a trigger.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            contacts.Add(new Contact { a = a, b = b, trigger = !Solid(a, b) });
        }

        public static void Part(GameObject a, GameObject b)
        {
            foreach (Contact c in contacts.Where(c => (c.a == a && c.b == b) || (c.a == b && c.b == a)))
            {
                c.ended = true;
            }
        }

        static bool Solid(GameObject a, GameObject b)
        {
            return !a.GetComponent<Collider2D>().isTrigger && !b.GetComponent<Collider2D>().isTrigger;
        }

        static void Physics()
        {
            foreach (Contact c in contacts.ToList())
            {
                string phase = c.begun ? "Stay" : "Enter";
                if (c.ended || !c.a.activeInHierarchy || !c.b.activeInHierarchy)
                {
                    contacts.Remove(c);
                    phase = "Exit";
                }
                else if (!c.begun && !c.trigger)
                {
                    foreach (Rigidbody2D body in new[] { c.a.GetComponent<Rigidbody2D>(), c.b.GetComponent<Rigidbody2D>() })
                    {
                        if (body != null)
                        {
                            // A solid contact here only zeroes both velocities when it begins and
                            // stops falling for as long as it lasts, while Unity's physics pushes
                            // the bodies apart and keeps them moving.
                            body.velocity = new Vector2(0f, 0f);
                        }
                    }
                }
                c.begun = true;
                string message = "On" + (c.trigger ? "Trigger" : "Collision") + phase + "2D";
                Message(c.a, message, c.trigger ? c.b.GetComponent<Collider2D>() : new Collision2D(c.b));
                Message(c.b, message, c.trigger ? c.a.GetComponent<Collider2D>() : new Collision2D(c.a));
            }
            foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToList())
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                if (body == null || !body.simulated)
                {
                    continue;
                }
                if (!contacts.Any(c => (c.a == g || c.b == g) && Solid(c.a, c.b)))
                {
                    body.velocity.y -= 9.81f * body.gravityScale * step;
                    g.transform.position += (Vector3)body.velocity * step;
                }
                g.transform.Rotate(new Vector3(0f, 0f, body.angularVelocity * step), Space.World);
            }
        }

        /// <summary>Starts what has woken and not started, also what those starts wake.</summary>
        static void Starts()
        {
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
        }

        /// <summary>One step of the frame loop; a scene loaded at its end is started before input.</summary>
        public static void Step()
        {
            frame++;
            Starts();
            Broadcast("FixedUpdate");
            Physics();
            Broadcast("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.due <= frame && routines.Contains(r))
                {
                    Resume(r);
                }
            }
            foreach ((GameObject g, int due) d in destroys.Where(d => d.due <= frame).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.g);
            }
            if (load is int index)
            {
                load = null;
                Load(index);
                Starts();
            }
            tap = false;
            key = null;
        }
    }
}
