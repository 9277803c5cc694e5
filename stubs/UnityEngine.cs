// Stand-in for the part of the Unity engine that the game's scripts and the start call: objects,
// components and scenes, frames and coroutines, time, keys, saved ints, sound and box physics.
// It draws nothing and plays no sound: it prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        /// <summary>
        /// Any index other than 0 or 1 gives z here, where Unity's indexer throws for indexes
        /// outside 0 to 2.
        /// </summary>
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        /// <summary>
        /// Prints up to two decimals separated by spaces, where Unity's Vector3 separates
        /// components with commas.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##} {y:0.##} {z:0.##})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
        internal Quaternion inverse => new Quaternion(-x, -y, -z, w);
        static Quaternion Axis(float degrees, float x, float y, float z)
        {
            double h = degrees * Math.PI / 360;
            float s = (float)Math.Sin(h);
            return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(h));
        }
        // Turns about z, then x, then y, as Unity does.
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
        }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
            var q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    /// <summary>
    /// Only six keys, numbered from 0, where Unity's KeyCode holds many more with values such as 27
    /// for Escape; Enum.Parse rejects any other name.
    /// </summary>
    public enum KeyCode { Escape, H, L, M, P, R }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Input
    {
        internal static KeyCode? held;
        public static bool GetKey(KeyCode key) => held == key;
        /// <summary>
        /// True for every frame the key is held, where Unity's GetKeyDown is true only in the frame
        /// the press begins; keys here are held one frame, so the two agree.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => held == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        internal static int next = -1;
        public static bool quit;
        public static int loadedLevel;
        public static string loadedLevelName => Engine.scenes[loadedLevel].name;
        public static void LoadLevel(int index) => next = index;
        /// <summary>
        /// An unknown name gives -1, so nothing loads and nothing is reported, where Unity logs an
        /// error.
        /// </summary>
        public static void LoadLevel(string name) => next = Engine.scenes.FindIndex(s => s.name == name);
        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opened " + url);
        public static void Quit()
        {
            Console.WriteLine("Application quit");
            quit = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so saved values are lost when the program ends, unlike Unity, which
        /// stores them on disk.
        /// </summary>
        public static SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Engine.clock + t));

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only GameObjects can be copied; a Component throws InvalidCastException here, where
            // Unity's Instantiate accepts one and copies its object.
            GameObject copy = Engine.Clone((GameObject)original, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (Type t in components)
                AddComponent(t);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag, with no OnEnable or OnDisable messages as Unity sends.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Matches the whole name only, where Unity's Find also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// An undefined tag just gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value;
        }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform FindChild(string name) => children.Find(c => c.name == name);
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });
        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine(name + " sound played");
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public bool Play(string animation)
        {
            if (clip == null || clip.name != animation)
                return false;
            Console.WriteLine(name + " plays " + animation);
            return true;
        }
    }

    // A box of the given size around its object's position; rotation is left out.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Holds(Vector3 p, int axis) => Math.Abs(p[axis] - transform.position[axis]) <= size[axis] / 2;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves straight to the new place through any collider, where Unity's CharacterController
        /// stops and slides along what it hits.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (Collider c in Engine.Colliders())
            {
                if (c.Holds(origin, 0) && c.Holds(origin, 1) && c.Holds(origin, 2))
                    continue;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float low = c.transform.position[i] - c.size[i] / 2 - origin[i], high = low + c.size[i];
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        if (low > 0 || high < 0)
                            far = -1;
                        continue;
                    }
                    float a = low / d[i], b = high / d[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hit.transform = c.transform;
                }
            }
            return hit.transform != null;
        }
    }

    // Not part of Unity: the loop that the engine runs, with the build's scenes in their order.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
        }

        public static List<(string name, Action layout)> scenes = new List<(string, Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;
        // Scaled time since the run began.
        internal static double clock;

        // Runs one frame of step seconds with key held down, then loads the scene asked for.
        public static void Frame(float step, KeyCode? key = null)
        {
            frame++;
            Input.held = key;
            Time.deltaTime = step * Time.timeScale;
            clock += Time.deltaTime;
            Begin();
            Contacts();
            ForEach(b => { if (b.enabled && b.started) Send(b, "Update"); });
            foreach (Routine r in routines.ToList())
            {
                if (!objects.Contains(r.owner.gameObject) || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frame && clock >= r.until - 1e-4)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            }
            foreach (var d in destroys.Where(d => d.at <= clock + 1e-4).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g)
                    objects.RemoveAll(o => Under(o.transform, g.transform));
                else if (d.obj is Component c)
                    c.gameObject.components.Remove(c);
            }
            Input.held = null;
            if (Application.next >= 0)
                Load();
        }

        public static void Load()
        {
            Application.loadedLevel = Application.next;
            Application.next = -1;
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            touching.Clear();
            Console.WriteLine("Scene " + Application.loadedLevelName);
            scenes[Application.loadedLevel].layout();
            Begin();
        }

        // Awake for every active behaviour new to the scene, then Start for each enabled one;
        // again while these activate more.
        static void Begin()
        {
            bool more = true;
            while (more)
            {
                more = false;
                ForEach(b => { if (!b.awoken) { b.awoken = more = true; Send(b, "Awake"); } });
                ForEach(b => { if (b.awoken && b.enabled && !b.started) { b.started = more = true; Send(b, "Start"); } });
            }
        }

        static void ForEach(Action<MonoBehaviour> act)
        {
            for (int i = 0; i < objects.Count; i++)
                if (objects[i].activeInHierarchy)
                    foreach (MonoBehaviour b in objects[i].components.OfType<MonoBehaviour>().ToList())
                        act(b);
        }

        // Calls a message method, public or not; one that returns IEnumerator runs as a coroutine.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m != null && m.Invoke(b, args) is IEnumerator routine)
                b.StartCoroutine(routine);
        }

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            r.until = r.body.Current is WaitForSeconds w ? clock + w.seconds : 0;
            r.frame = frame;
            routines.Add(r);
        }

        internal static List<Collider> Colliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

        static bool Moves(Collider c) => c.GetComponent<Rigidbody>() != null || c.GetComponent<CharacterController>() != null;

        /// <summary>
        /// Sends only Enter messages; no Stay or Exit messages, which Unity sends, are raised.
        /// </summary>
        static void Contacts()
        {
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!Moves(a) && !Moves(b) || Enumerable.Range(0, 3).Any(k =>
                            Math.Abs(a.transform.position[k] - b.transform.position[k]) >= (a.size[k] + b.size[k]) / 2))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    SendAll(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { collider = b });
                    SendAll(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { collider = a });
                }
            touching = now;
        }

        static void SendAll(GameObject o, string message, object arg)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                Send(b, message, arg);
        }

        static bool Under(Transform t, Transform top) => t != null && (t == top || Under(t.parent, top));

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in original.transform.children.ToList())
                Clone(child.gameObject, copy.transform);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Image : Behaviour { }

    public class Text : Behaviour
    {
        public string text;
    }
}
