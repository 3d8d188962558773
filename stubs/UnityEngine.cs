// A plain stand-in for the Unity engine, not Unity itself: only what the game's scripts and the
// example host call. No physics, rendering or input: the host builds the scenes, drives the frames
// and delivers taps, button presses and trigger hits. Engine is the host's side of it.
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
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        /// <summary>
        /// Rotation is ignored here, and the original is cast to GameObject, so passing a component
        /// throws InvalidCastException. Unity applies the rotation and also clones components.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position);
        public static T[] FindObjectsOfType<T>() => Engine.ActiveObjects().SelectMany(go => go.components).OfType<T>().ToArray();
        internal Object Copy() => (Object)MemberwiseClone();

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when an object is given a tag
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        internal bool active = true;
        internal GameObject parent;
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && !Engine.loading && Engine.InScene(this))
                Engine.Awaken(this);
        }

        // Awake comes when the object enters the scene (the host's scene load, Instantiate).
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake at once on a component added to an active object; in this stub it
            // waits for Awaken.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even when the object is inactive. Unity's
            // GetComponentInChildren by default returns only components on active objects.
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (GameObject child in children.Where(ch => ch.active))
            {
                found = child.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(children.Where(ch => ch.active).SelectMany(ch => ch.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            // Every behaviour here receives the message whether or not its object is active, while
            // Unity sends no message to inactive objects. A missing receiver is only logged here,
            // where Unity logs an error.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(mb, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// An unknown tag gives null in this stub; Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (GameObject go = gameObject; go != null; go = go.parent)
            {
                T found = go.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain position with no hierarchy. A child does not move with its parent, unlike
        /// Unity's Transform, where moving a parent moves its children.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            get => gameObject.parent?.transform;
            set
            {
                GameObject go = gameObject;
                Engine.Detach(go);
                go.parent = value?.gameObject;
                if (go.parent != null) go.parent.children.Add(go); else Engine.roots.Add(go);
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: switching it calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.Cancel(this, null);
        public void CancelInvoke(string methodName) => Engine.Cancel(this, methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Rotation is not rebuilt: nothing here renders.
    public struct Quaternion
    {
        public static Quaternion Euler(float x, float y, float z) => new Quaternion();
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, 5);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    // Remembers its bools and the state played last, so the host can show it.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string lastState { get; private set; }
        public void Play(string stateName) => lastState = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void StopPlayback() { }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Plays nothing and always returns true, while Unity returns false when the animation
        /// cannot be played.
        /// </summary>
        public bool Play(string animation) => true;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// No sound plays; the object's name is reported instead, as "sound money".
        /// </summary>
        public void Play() => Engine.Report("sound " + name);
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
    }

    public class Texture2D : Object { }

    public class HideInInspector : Attribute { }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A plain field with no effect; Unity uses it to keep the device's screen awake.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets Engine.quit, which ends the host's input loop, where Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quit = true; Engine.Report("application quit"); }
        public static void OpenURL(string url) => Engine.Report("open " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Report("log " + message);
    }

    // The host's side: scene loading, the frame loop, Invoke and delayed Destroy, and the reports.
    public static class Engine
    {
        public static Action<string> sceneBuilder;
        public static readonly List<string> reports = new List<string>();
        public static string sceneName;
        public static bool quit;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string pendingScene;
        internal static bool loading;

        static double now;
        class Invocation { public MonoBehaviour target; public string method; public double due, repeat; }
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Report(string line)
        {
            reports.Add(line);
            Console.WriteLine(line);
        }

        public static void Reset()
        {
            ClearScene();
            reports.Clear();
            pendingScene = sceneName = null;
            quit = false;
            Time.timeScale = 1f;
            now = 0;
            QualitySettings.SetQualityLevel(0);
        }

        // A prefab is an asset: kept out of the scene until Instantiate copies it in.
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        public static void Frame(float deltaTime)
        {
            LoadPendingScene();
            Time.deltaTime = deltaTime * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> live = ActiveObjects().SelectMany(go => go.components).OfType<MonoBehaviour>().Where(mb => mb.enabled).ToList();
            foreach (MonoBehaviour mb in live.Where(mb => !mb.started).ToList())
            {
                if (mb.destroyed)
                    continue;
                mb.started = true;
                Call(mb, "Start", null);
            }
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    Call(mb, "Update", null);
            while (Time.timeScale > 0f)
            {
                Invocation next = invokes.Where(i => i.due <= now).OrderBy(i => i.due).FirstOrDefault();
                if (next == null)
                    break;
                if (next.repeat > 0f) next.due += next.repeat; else invokes.Remove(next);
                Call(next.target, next.method, null);
            }
            foreach (var d in destroys.Where(d => d.due <= now).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            LoadPendingScene();
        }

        // The scene's active objects, in hierarchy order; inactive ones are skipped with their children.
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>(Enumerable.Reverse(roots.Where(go => go.active).ToList()));
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                for (int i = go.children.Count - 1; i >= 0; i--)
                    if (go.children[i].active)
                        stack.Push(go.children[i]);
            }
        }

        internal static void Detach(GameObject go)
        {
            if (go.parent != null) go.parent.children.Remove(go); else roots.Remove(go);
        }

        internal static bool InScene(GameObject go)
        {
            while (go.parent != null)
                go = go.parent;
            return roots.Contains(go);
        }

        // Awake on first entering the scene active, then OnEnable, down the active hierarchy.
        internal static void Awaken(GameObject go)
        {
            if (!go.active)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
                if (mb.enabled)
                    Call(mb, "OnEnable", null);
            }
            foreach (GameObject child in go.children.ToList())
                Awaken(child);
        }

        // Calls the named method with its one argument; an exception is logged and the game goes on.
        internal static bool Call(MonoBehaviour target, string methodName, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
                methods[(type, methodName)] = method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            if (method == null)
                return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null
                : new[] { value is IConvertible && !parameters[0].ParameterType.IsInstanceOfType(value) ? Convert.ChangeType(value, parameters[0].ParameterType) : value };
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report("exception " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + methodName);
            }
            return true;
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat) =>
            invokes.Add(new Invocation { target = target, method = method, due = now + delay, repeat = repeat });

        internal static void Cancel(MonoBehaviour target, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));

        internal static void Destroy(Object obj, float delay) => destroys.Add((obj, now + delay));

        static void DestroyNow(Object obj)
        {
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                invokes.RemoveAll(i => ReferenceEquals(i.target, c));
                return;
            }
            var go = (GameObject)obj;
            if (go == null)
                return;
            Detach(go);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            invokes.RemoveAll(i => ReferenceEquals(i.target.gameObject, go));
            foreach (GameObject child in go.children)
                MarkDestroyed(child);
        }

        static void ClearScene()
        {
            foreach (GameObject go in roots.ToList())
                MarkDestroyed(go);
            roots.Clear();
            invokes.Clear();
            destroys.Clear();
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null)
                return;
            sceneName = pendingScene;
            pendingScene = null;
            ClearScene();
            loading = true;
            sceneBuilder(sceneName);
            loading = false;
            Report("scene " + sceneName + " loaded");
            foreach (GameObject go in roots.ToList())
                Awaken(go);
        }

        // Copies the object with its children and components; references the original holds to its
        // own parts point at the copy's parts, as Unity does with prefabs.
        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            copy.transform.position = position;
            if (!loading)
                Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.position = original.transform.position;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)c.Copy();
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb)
                    mb.awoken = mb.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (GameObject child in original.children)
                Clone(child, map).transform.parent = copy.transform;
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                        array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        copy.Add(Remap(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    // The namespace only: nothing in it is called.
    internal static class NamespaceMarker { }
}
