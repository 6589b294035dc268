// Stand-in for the Unity engine (UnityEngine): plain objects, components and a frame loop, written from
// what the game's scripts call. It renders and animates nothing; what would reach a player's eyes or
// ears is one line on standard output. A parent's position carries its children; rotation and scale
// belong to each object alone, and colliders are boxes along the axes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool dead => destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.dead;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Where(c => c != original.transform))
            {
                // MemberwiseClone copies fields as they are, so a clone's references to objects
                // inside the original hierarchy still point at the original's objects. Unity's
                // Instantiate remaps such references to the copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children.ToArray()) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object target, float delay = 0f) => Engine.doomed.Add((Time.time + delay, target));
        public static void DestroyImmediate(Object target) => Engine.Kill(target);

        public static void DontDestroyOnLoad(Object target)
        {
            var t = target is Component c ? c.transform : ((GameObject)target).transform;
            while (t.parent) t = t.parent;
            // This marks the root even when it is called from a child. Unity accepts only root
            // objects or their components and ignores a child, with a warning.
            t.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool dead => destroyed || gameObject.dead;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool running => !dead && enabled && gameObject.activeInHierarchy;

        /// <summary>Calls the script's own method of that name, as the engine calls Update or OnTriggerEnter.</summary>
        internal object Send(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var found))
                methods[key] = found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return found?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));
        public void Invoke(string methodName, float time) => StartCoroutine(After(time, methodName));

        IEnumerator After(float time, string methodName)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        /// <summary>
        /// Writes to standard error, away from the status and event lines on standard output;
        /// Unity's print goes to its log through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => up ? up.position + localPosition : localPosition;
            set => localPosition = up ? value - up.position : value;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            localPosition += relativeTo == Space.Self ? rotation * translation : translation;

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    /// <summary>
    /// Added through AddComponent, a RectTransform here sits beside the object's plain Transform,
    /// which stays gameObject.transform. Unity replaces the Transform with the RectTransform.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public enum DepthTextureMode { None, Depth }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
    }

    public enum ForceMode { Impulse }

    /// <summary>A body of mass 1 without gravity: an impulse sets it moving.</summary>
    public class Rigidbody : Component
    {
        internal Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    /// <summary>Animates nothing.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine("effect: " + name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s here and time is the frame count × 0.02, so frame 50
        /// gives 1.00. In Unity, deltaTime is the measured length of each frame.
        /// </summary>
        public static float deltaTime => Engine.step;
        public static float time => Engine.frame * Engine.step;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory until Engine.Reset clears them; Unity writes PlayerPrefs to
        /// persistent storage.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => saved.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
        /// <summary>
        /// This only prints, and the program keeps running; in a built Unity player, Quit closes
        /// the application.
        /// </summary>
        public static void Quit() => Console.WriteLine("quit");
    }

    /// <summary>
    /// The player loop. The host fills SceneManager.buildSettings, loads a scene and runs frames; each
    /// frame runs Start, Update, coroutines, tweens, rigidbodies, LateUpdate, FixedUpdate and then the
    /// trigger messages, destroys what is due and last loads the scene asked for.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float at, Object target)> doomed = new List<(float, Object)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static bool loading;

        /// <summary>Takes an object out of the scene so that it serves as a prefab for Instantiate.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Destroys every object, kept ones too, and forgets the time, timers and saved values.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToArray()) Kill(o);
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            DG.Tweening.Tween.all.Clear();
            PlayerPrefs.saved.Clear();
            frame = 0;
            SceneManager.pending = -1;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / step); n > 0; n--) Frame();
        }

        static void Frame()
        {
            frame++;
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (!b.started && b.running)
                {
                    b.started = true;
                    b.Send("Start");
                }
            Call("Update");
            foreach (var r in routines.ToArray())
                if (!r.owner.running) routines.Remove(r);
                else if (Due(r.until)) Advance(r);
            DG.Tweening.Tween.StepAll();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.transform.position += body.velocity * step;
            Call("LateUpdate");
            // FixedUpdate runs once per frame after LateUpdate, and the trigger messages come
            // last. Unity runs FixedUpdate, the physics and its trigger messages at a fixed rate
            // before Update, zero or more times per frame.
            Call("FixedUpdate");
            Triggers();
            foreach (var d in doomed.Where(d => Due(d.at)).ToArray())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            if (SceneManager.pending >= 0) Load();
        }

        /// <summary>Whether a time has come, allowing for the rounding of the summed frame steps.</summary>
        static bool Due(float at) => Time.time + 1e-4f >= at;

        static void Call(string method)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.started && b.running) b.Send(method);
        }

        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal float until;
        }

        internal static void Start(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.steps.MoveNext()) routines.Remove(r);
            else r.until = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : step / 2);
        }

        static void Triggers()
        {
            var boxes = Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Except(now)) Message(pair, "OnTriggerExit");
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            // Centre and size ignore the transform's scale and rotation, which Unity's BoxCollider
            // applies.
            var d = a.transform.position + a.center - b.transform.position - b.center;
            var reach = (a.size + b.size) / 2;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        static bool Touchable(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        static void Message((BoxCollider a, BoxCollider b) pair, string method)
        {
            if (!Touchable(pair.a) || !Touchable(pair.b)) return;
            foreach (var s in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) s.Send(method, pair.b);
            foreach (var s in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) s.Send(method, pair.a);
        }

        static void Load()
        {
            foreach (var o in objects.ToArray())
            {
                var root = o.transform;
                while (root.parent) root = root.parent;
                if (!root.gameObject.kept) Kill(o);
            }
            SceneManager.active = SceneManager.pending;
            SceneManager.pending = -1;
            loading = true;
            SceneManager.buildSettings[SceneManager.active]();
            loading = false;
            foreach (var o in objects.Where(o => !o.transform.parent).ToArray()) Wake(o);
        }

        /// <summary>Awake for every script of an active object in the scene that has not woken yet.</summary>
        internal static void Wake(GameObject o)
        {
            if (loading || !objects.Contains(o) || !o.activeInHierarchy) return;
            foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
            foreach (var child in o.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Kill(Object target)
        {
            if (target is GameObject o)
            {
                foreach (var child in o.transform.children.ToArray()) Kill(child.gameObject);
                o.transform.parent = null;
                objects.Remove(o);
            }
            else if (target is Component c) c.gameObject.components.Remove(c);
            target.destroyed = true;
        }
    }
}
