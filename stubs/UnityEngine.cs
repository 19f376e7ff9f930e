// Stand-in for the Unity engine, a host program that is not rebuilt here. It does plainly the work
// the scripts rely on: a scene of GameObjects with components, cloning, messages, a frame loop with
// Start and Update, Invoke and coroutines on scaled time, scene loads, and the small value types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var go = (GameObject)(Object)original;
            var copy = CloneTree(go, map);
            // Every instance field, public or private, is copied onto the clone, with references
            // into the cloned tree remapped. In Unity only serialized fields are copied.
            foreach (var pair in map)
                for (var t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(GameObject) && t != typeof(Transform); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.Woken();
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            ((GameObject)(Object)copy).transform.position = position;
            return copy;
        }

        static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(go.name, false) { tag = go.tag, activeSelf = go.activeSelf };
            map[go] = copy;
            map[go.transform] = copy.transform;
            copy.transform.localPosition = go.transform.localPosition;
            copy.transform.localScale = go.transform.localScale;
            copy.transform.eulerAngles = go.transform.eulerAngles;
            foreach (var c in go.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in go.transform.children)
                CloneTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var clone)) return clone;
            if (value is Object[] array)
            {
                var a = (Object[])array.Clone();
                for (int i = 0; i < a.Length; i++) a[i] = (Object)Remap(a[i], map);
                return a;
            }
            return value;
        }

        /// <summary>
        /// Only a GameObject is handled: a component passed here is left in place, whereas Unity
        /// removes it. Removal is also immediate, while Unity delays it until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject;
            if (go == null) return;
            go.transform.parent?.children.Remove(go.transform);
            foreach (var g in go.Tree())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(g);
            }
        }

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object") : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            if (inScene) Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (Engine.objects.Contains(this) && activeInHierarchy) (c as MonoBehaviour)?.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            if (!Engine.objects.Contains(this) || transform.parent != null && !transform.parent.gameObject.activeInHierarchy) return;
            foreach (var b in Behaviours())
                if (value) b.Wake(); else b.Call("OnDisable");
        }

        // A clone joins the scene after its fields were copied, then wakes.
        internal void Woken()
        {
            Engine.objects.AddRange(Tree());
            if (activeSelf) foreach (var b in Behaviours()) b.Wake();
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())).ToList();

        internal IEnumerable<MonoBehaviour> Behaviours() =>
            components.OfType<MonoBehaviour>().Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.Behaviours())).ToList();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        // How the host hands on taps and contacts: the named method of each component, public or not.
        public void SendMessage(string methodName, object value = null)
        {
            if (!components.OfType<MonoBehaviour>().ToList().Select(b => b.Call(methodName, value)).ToList().Contains(true))
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() =>
            new[] { GetComponent<T>() }.Concat(transform.children.Select(c => c.GetComponentInChildren<T>())).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition, eulerAngles, localScale = Vector3.one;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            // World position is the parents' positions summed with the local one. Unlike Unity,
            // parent rotation and scale are ignored.
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Adds the move to the local position as given. Unity's default self-space Translate turns
        /// it by the object's rotation first.
        /// </summary>
        public void Translate(Vector3 move) => localPosition += move;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        // Awake once, when the object is first active in the scene, then OnEnable at each activation.
        internal void Wake()
        {
            if (!awake) Call("Awake");
            awake = true;
            Call("OnEnable");
        }

        internal bool Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || gameObject.destroyed) return m != null;
            m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;

        // Runs to the next yield, then waits in the frame loop for its WaitForSeconds or the next frame.
        internal void Step()
        {
            if (owner.gameObject.destroyed || !owner.gameObject.activeInHierarchy || !routine.MoveNext()) return;
            var due = routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            Engine.waiting.Add((this, due, Engine.frame));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component { public bool enabled = true; }

    public class Collider2D : Component { }

    public class AudioSource : Component
    {
        // A sound device: nothing is played here.
        public void Play() { }
    }

    public static class AudioListener { public static float volume = 1; }

    // The host's part: the scene's objects and the frame loop that drives them.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Coroutine routine, float due, int frame)> waiting = new List<(Coroutine, float, int)>();
        internal static int frame;

        public static void Run(float seconds, float delta = 0.02f)
        {
            for (float t = 0; t < seconds - delta / 2; t += delta) Frame(delta);
        }

        public static void Frame(float delta)
        {
            frame++;
            Time.deltaTime = delta * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
            foreach (var b in live) b.Call("Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
                if (invokes.Remove(i)) i.owner.Call(i.method);
            foreach (var w in waiting.Where(w => w.due <= Time.time && w.frame < frame).ToList())
            {
                waiting.Remove(w);
                w.routine.Step();
            }
            DG.Tweening.Tweener.Tick(delta);
        }

        internal static void Clear()
        {
            foreach (var o in objects.ToList()) Object.Destroy(o);
            invokes.Clear();
            waiting.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;

        // The host makes a prefab: the object leaves the scene and is kept under the path.
        public static void Add(string path, GameObject prefab)
        {
            foreach (var g in prefab.Tree()) Engine.objects.Remove(g);
            assets[path] = prefab;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 v, float k) => new Vector2(v.x * k, v.y * k);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        public static void InitState(int seed) => source = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    // A sign-in service: no player is signed in here, so no score is recorded.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static string active = "";
        // The host builds the named scene when it is loaded.
        public static Action<string> onLoad;

        /// <summary>
        /// The old scene is cleared and the new one built at once. Unity loads the scene on the
        /// next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            Engine.Clear();
            active = name;
            onLoad?.Invoke(name);
        }

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}

namespace UnityEngine.EventSystems { }
namespace UnityEngine.Events { }
namespace UnityEngine.SocialPlatforms { }
