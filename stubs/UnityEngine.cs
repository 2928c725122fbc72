// Stand-in for the UnityEngine engine API, which cannot be had here. It is not the engine: it holds
// the members that the game's scripts call, a player loop that runs Awake, OnEnable, Start, Update,
// OnDestroy, Invoke and coroutines as the engine orders them, PlayerPrefs in a text file beside the
// program and Resources read from the Resources/ folder beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.UI { }

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction takes effect at once: the object reads as null, and its callbacks run inside
        /// this call. Unity instead puts off the actual destruction until the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (IsNull(o)) return;
            if (o is GameObject go) go.DestroyTree();
            else if (o is Component c)
            {
                // Destroying a single behaviour only stops its coroutines and detaches it; no
                // OnDestroy runs on it. Unity calls OnDestroy on a destroyed behaviour.
                if (c is MonoBehaviour b) PlayerLoop.StopAll(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o) { }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        /// <summary>Clones the whole hierarchy; references to objects inside it point at the clones.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            // The copy keeps the original's name, unlike Unity, which adds (Clone) to the name of
            // the top copied object.
            GameObject copy = source.CloneTree(map);
            foreach (Object clone in map.Values)
                if (clone is Component c && !(c is Transform)) Remap(c, map);
            copy.transform.SetParent(parent);
            if (copy.activeInHierarchy) copy.Wake();
            return (T)map[original];
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Array a)
                    {
                        Array n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++) n.SetValue(Mapped(n.GetValue(i), map), i);
                        f.SetValue(c, n);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        IList n = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) n.Add(Mapped(e, map));
                        f.SetValue(c, n);
                    }
                    else f.SetValue(c, Mapped(v, map));
                }
        }

        static object Mapped(object v, Dictionary<Object, Object> map)
        {
            return v is Object o && map.TryGetValue(o, out Object m) ? m : v;
        }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            if (was && !value) Sleep();
            active = value;
            if (!was && activeInHierarchy) Wake();
        }

        /// <summary>Awake (once) then OnEnable on every behaviour of this active subtree, parents first.</summary>
        internal void Wake()
        {
            foreach (GameObject go in Tree().ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) b.Call("OnEnable");
        }

        void Sleep()
        {
            foreach (GameObject go in Tree().ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    PlayerLoop.StopAll(b);
                    if (b.enabled && b.awoken) b.Call("OnDisable");
                }
        }

        internal IEnumerable<GameObject> Tree()
        {
            if (!active) yield break;
            yield return this;
            foreach (Transform c in transform.ToList())
                foreach (GameObject go in c.gameObject.Tree()) yield return go;
        }

        internal void DestroyTree()
        {
            if (activeInHierarchy) Sleep();
            Forget();
        }

        void Forget()
        {
            foreach (Transform c in transform.ToList()) c.gameObject.Forget();
            foreach (Component c in components)
            {
                if (c is MonoBehaviour b && b.awoken) b.Call("OnDestroy");
                c.destroyed = true;
            }
            transform.SetParent(null);
            destroyed = true;
            all.Remove(this);
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name) { active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localScale = transform.localScale;
            copy.transform.localPosition = transform.localPosition;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component n = (Component)c.CloneShallow();
                if (n is MonoBehaviour b) { b.awoken = false; b.started = false; }
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform c in transform) c.gameObject.CloneTree(map).transform.SetParent(copy.transform);
            return copy;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>The components of type T on every object active in the hierarchy.</summary>
        internal static List<T> ActiveComponents<T>() { return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Wake(b);
            return c;
        }

        /// <summary>Calls the named method, public or private, on every behaviour of this active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= b.Call(methodName, value == null ? new object[0] : new[] { value });
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable<Transform>
    {
        readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localPosition;

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        internal void SetParent(Transform value)
        {
            if (!ReferenceEquals(_parent, null)) _parent.children.Remove(this);
            _parent = value;
            if (!ReferenceEquals(value, null)) value.children.Add(this);
        }

        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public int childCount { get { return children.Count; } }
        public IEnumerator<Transform> GetEnumerator() { return children.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour b && awoken && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal double resumeAt;
        internal Coroutine waitFor;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Methods(Type type, string methodName)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName));
                methods[(type, methodName)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Runs the named method if this behaviour has it; an exception is logged, as the engine does.</summary>
        internal bool Call(string methodName, params object[] args)
        {
            return Invoke(methodName, args, out object _);
        }

        internal bool Invoke(string methodName, object[] args, out object result)
        {
            result = null;
            MethodInfo m = Methods(GetType(), methodName).FirstOrDefault(x => x.GetParameters().Length == args.Length)
                ?? Methods(GetType(), methodName).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] pass = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                pass[i] = ps[i].ParameterType.IsEnum && args[i] is int n ? Enum.ToObject(ps[i].ParameterType, n) : args[i];
            try { result = m.Invoke(this, pass); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.Start(this, null, routine); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            Invoke(methodName, value == null ? new object[0] : new[] { value }, out object routine);
            return routine == null ? null : PlayerLoop.Start(this, methodName, (IEnumerator)routine);
        }

        public void StopCoroutine(string methodName) { PlayerLoop.Stop(this, methodName); }

        public void Invoke(string methodName, float time) { PlayerLoop.Schedule(this, methodName, time); }
    }

    /// <summary>
    /// The engine's frame loop: Start before a behaviour's first Update, then Update, due Invokes and
    /// coroutine steps, in frames of 1 / Application.targetFrameRate.
    /// </summary>
    public static class PlayerLoop
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();

        public static void Run(float seconds)
        {
            float dt = 1.0f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            for (int frames = (int)Math.Ceiling(seconds / dt - 0.001); frames > 0; frames--)
            {
                Time.deltaTime = dt;
                Time.now += dt;
                Frame();
            }
        }

        /// <summary>Destroys every object and forgets every Invoke and coroutine, as a fresh process starts.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToList()) Object.Destroy(go);
            coroutines.Clear();
            invokes.Clear();
        }

        static void Frame()
        {
            var live = GameObject.ActiveComponents<MonoBehaviour>();
            foreach (MonoBehaviour b in live)
                if (!b.started && Running(b)) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in live)
                if (b.started && Running(b)) b.Call("Update");
            foreach (var i in invokes.ToList())
                if (i.at <= Time.now + 0.0001)
                {
                    invokes.Remove(i);
                    if (!i.owner.destroyed) i.owner.Call(i.method);
                }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && (c.waitFor == null ? c.resumeAt <= Time.now + 0.0001 : c.waitFor.done)) Step(c);
        }

        static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static Coroutine Start(MonoBehaviour owner, string name, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = name, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { Finish(c); return; }
            c.waitFor = c.routine.Current as Coroutine;
            c.resumeAt = Time.now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0.0001);
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.methodName == name).ToList()) Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Finish(c);
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.now + time)); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public override string ToString() { return "RGBA(" + r.ToString("0.000") + ", " + g.ToString("0.000") + ", " + b.ToString("0.000") + ", " + a.ToString("0.000") + ")"; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class ScriptableObject : Object { }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public static Camera[] allCameras
        {
            get { return GameObject.ActiveComponents<Camera>().Where(c => c.enabled).ToArray(); }
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>
        /// Fixed starting values of 720 by 1280, changed only by SetResolution. In Unity, width and
        /// height report the actual screen or window.
        /// </summary>
        public static int width = 720, height = 1280, sleepTimeout;
        /// <summary>
        /// Stores the size and ignores the fullscreen argument, unlike Unity, which also applies
        /// the fullscreen mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool runInBackground;
    }

    public static class QualitySettings { public static int vSyncCount = 1; }

    public static class Time
    {
        internal static double now;
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>max is left out; when it is not above min, min comes back.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard output, mixed with the results that Command prints. Unity writes
        /// them to its log and Console window.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in PlayerPrefs.txt beside the program, one "key type value" line each, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs()
        {
            if (prefs != null) return prefs;
            prefs = new Dictionary<string, object>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] p = line.Split(' ', 3);
                    if (p.Length == 3) prefs[p[0]] = p[1] == "int" ? int.Parse(p[2]) : (object)p[2];
                }
            return prefs;
        }

        static void Set(string key, object value)
        {
            Prefs()[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + (p.Value is int ? " int " : " string ") + p.Value));
        }

        public static int GetInt(string key) { return Prefs().TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Prefs().TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
        public static void DeleteAll() { Prefs().Clear(); File.Delete(file); }
    }

    /// <summary>
    /// Loads from the Resources/ folder beside the program: an .xml file into the class its root
    /// element names, a .png into a Texture2D named after it. A missing path gives null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // A found .png gives an empty Texture2D holding only the file name and no pixels,
            // unlike Unity, which loads the image data.
            if (File.Exists(basePath + ".png")) return new Texture2D { name = Path.GetFileName(path) };
            if (!File.Exists(basePath + ".xml")) return null;
            using (XmlReader reader = XmlReader.Create(basePath + ".xml"))
            {
                reader.MoveToContent();
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(reader.Name)).First(t => t != null);
                Object asset = (Object)new XmlSerializer(type).Deserialize(reader);
                asset.name = Path.GetFileName(path);
                return asset;
            }
        }
    }
}
