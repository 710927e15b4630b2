// Stand-in for the Unity engine's core (UnityEngine), written from the game's calls: objects with
// components in a transform tree, Instantiate and Destroy, MonoBehaviour timers and coroutines on
// one game clock, scene lifecycles, and the math, random, debug and application types the game
// calls. It is not the engine: nothing is drawn. Engine is the host that a start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// There is no == override, so a destroyed object still differs from null in this stub, unlike
    /// Unity, where it compares equal to null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clones the whole tree of the original with its components; references inside the tree
        /// (arrays and lists of them too) point at the copy, and every event is fresh.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Keeps the original's name and calls no Awake or OnEnable on the copy, unlike Unity,
            // which appends "(Clone)" to the name and runs Awake and OnEnable on an active copy
            // right away.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            CloneTree(source, map);
            foreach (object copy in map.Values.ToList())
                Relink(copy, map);
            GameObject root = (GameObject)map[source];
            root.transform.parentTransform = null;
            root.transform.SetParent(parent);
            return (T)map[original];
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void CloneTree(GameObject source, Dictionary<object, object> map)
        {
            map[source] = memberwiseClone.Invoke(source, null);
            foreach (Component c in source.components)
                map[c] = memberwiseClone.Invoke(c, null);
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map);
        }

        static void Relink(object copy, Dictionary<object, object> map)
        {
            for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v == null || f.FieldType.IsValueType || v is string)
                        continue;
                    if (map.TryGetValue(v, out object mapped))
                        f.SetValue(copy, mapped);
                    else if (v is Events.UnityEventBase)
                        f.SetValue(copy, Activator.CreateInstance(v.GetType()));
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++)
                            n.SetValue(MapOrSelf(a.GetValue(i), map), i);
                        f.SetValue(copy, n);
                    }
                    else if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        IList n = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object o in l)
                            n.Add(MapOrSelf(o, map));
                        f.SetValue(copy, n);
                    }
                }
            }
        }

        static object MapOrSelf(object o, Dictionary<object, object> map)
        {
            return o != null && map.TryGetValue(o, out object m) ? m : o;
        }

        /// <summary>
        /// Removes the object (a component's whole object) from its tree and stops its timers.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Takes effect at once and removes a component's whole object, calling no OnDisable or
            // OnDestroy. Unity removes only the component, runs those callbacks and waits until
            // the end of the frame.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null || go.destroyed)
                return;
            go.transform.Detach();
            go.MarkDestroyed();
            Engine.timers.RemoveAll(t => t.owner.gameObject.destroyed);
        }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            // Every object starts with a RectTransform, unlike Unity, which gives a plain
            // Transform to objects made in code.
            transform = AddComponent<RectTransform>();
            transform.SetParent(parent);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Turning an object on calls OnEnable of the behaviours that it brings into view.
        /// </summary>
        public void SetActive(bool value)
        {
            // Turning an object off calls no OnDisable, and turning one on runs no Awake or Start.
            // Unity runs OnDisable, and on an object's first activation it also runs Awake and
            // Start.
            if (active == value)
                return;
            active = value;
            if (value && activeInHierarchy)
                foreach (MonoBehaviour b in Engine.Behaviours(this))
                    Engine.Call(b, "OnEnable");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            // Searches inactive children too, unlike Unity, whose default skips objects that are
            // not active in the hierarchy.
            return Engine.Tree(this).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localEulerAngles;
        public Quaternion rotation;

        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            Detach();
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                Engine.roots.Add(gameObject);
        }

        internal void Detach()
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
        }
    }

    /// <summary>
    /// Keeps the engine's relation with fixed anchors: offsetMin = anchoredPosition - sizeDelta *
    /// pivot and offsetMax = anchoredPosition + sizeDelta * (1 - pivot).
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set => SetOffsets(value, offsetMax);
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, new Vector2(1 - pivot.x, 1 - pivot.y));
            set => SetOffsets(offsetMin, value);
        }

        void SetOffsets(Vector2 min, Vector2 max)
        {
            sizeDelta = max - min;
            anchoredPosition = min + Vector2.Scale(sizeDelta, pivot);
        }

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right, in the rect's own space.
        /// </summary>
        public void GetLocalCorners(Vector3[] corners)
        {
            float x0 = -pivot.x * sizeDelta.x, y0 = -pivot.y * sizeDelta.y;
            float x1 = x0 + sizeDelta.x, y1 = y0 + sizeDelta.y;
            corners[0] = new Vector3(x0, y0, 0);
            corners[1] = new Vector3(x0, y1, 0);
            corners[2] = new Vector3(x1, y1, 0);
            corners[3] = new Vector3(x1, y0, 0);
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        /// <summary>
        /// Runs to the first yield now; null resumes on the next frame, WaitForSeconds on the clock.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine handle.
            Engine.Resume(new Engine.Timer { owner = this, routine = routine });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    /// <summary>
    /// The stand-in's host: one game clock advanced frame by frame, the objects of the running
    /// scene, and a scene's lifecycle. An exception from a callback is logged and play goes on.
    /// </summary>
    public static class Engine
    {
        public const double FrameSeconds = 0.02;
        public static double time;
        static int frameCount;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public double repeat;
            public int frame;
        }

        /// <summary>
        /// Forgets every object, timer and scene load, as a fresh start of the app.
        /// </summary>
        public static void Reset()
        {
            time = 0;
            frameCount = 0;
            roots.Clear();
            timers.Clear();
            SceneManagement.SceneManager.loading.Clear();
            Application.quitRequested = false;
        }

        public static IEnumerable<GameObject> Roots => roots.ToList();

        public static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject))
                    yield return g;
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            return Tree(go).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Awake on all the scene's active behaviours, then OnEnable, then Start.
        /// </summary>
        public static void StartScene(IEnumerable<GameObject> sceneRoots)
        {
            // Runs every Awake before any OnEnable, unlike Unity, which pairs Awake and OnEnable
            // object by object before any Start.
            List<MonoBehaviour> all = sceneRoots.SelectMany(Behaviours).ToList();
            foreach (string step in new[] { "Awake", "OnEnable", "Start" })
                foreach (MonoBehaviour b in all)
                    Call(b, step);
        }

        internal static void Call(MonoBehaviour b, string methodName)
        {
            for (Type t = b.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    Guard(() => m.Invoke(b, null));
                    return;
                }
            }
        }

        /// <summary>
        /// Runs an action as the engine runs a callback: an exception is logged, not thrown.
        /// </summary>
        public static bool Guard(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return false;
            }
        }

        internal static void Resume(Timer r)
        {
            bool more = false;
            if (!Guard(() => more = r.routine.MoveNext()) || !more)
                return;
            if (r.routine.Current is WaitForSeconds w)
            {
                r.due = time + w.seconds;
                r.frame = 0;
            }
            else
            {
                r.due = time;
                r.frame = frameCount + 1;
            }
            timers.Add(r);
        }

        /// <summary>
        /// Runs every timer and coroutine due within the next frame in time order, then the scene
        /// loads in progress.
        /// </summary>
        public static void Frame()
        {
            // Calls no Update, LateUpdate or FixedUpdate; only Invoke timers and coroutines run,
            // unlike Unity's frame loop.
            frameCount++;
            double end = time + FrameSeconds;
            while (true)
            {
                Timer next = null;
                foreach (Timer t in timers)
                    if (t.due <= end + 1e-9 && t.frame <= frameCount && (next == null || t.due < next.due))
                        next = t;
                if (next == null)
                    break;
                time = Math.Max(time, next.due);
                if (next.routine != null || next.repeat < 0)
                    timers.Remove(next);
                else if (next.repeat > 0)
                    next.due += next.repeat;
                else
                    next.frame = frameCount + 1;
                if (next.routine != null)
                    Resume(next);
                else
                    Call(next.owner, next.method);
            }
            time = end;
            SceneManagement.SceneManager.Frame();
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// The save folder, from the GAME_DATA_PATH environment variable (else ./save).
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Environment.CurrentDirectory, "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            // Only records the request, so play goes on, unlike Unity, whose player closes.
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine("[log] " + message);
        }

        public static void LogException(Exception e)
        {
            Console.Error.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }
    }

    /// <summary>
    /// float Range includes both ends, int Range excludes the top, value lies in [0, 1].
    /// </summary>
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 Scale(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color red => new Color(1, 0, 0);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads scenes that the start has registered by name; a load replaces the running scene.
    /// </summary>
    public static class SceneManager
    {
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();

        public static void Register(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            loading.Add(op);
            return op;
        }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in Engine.Roots)
                Object.Destroy(root);
            // Destroys the old scene and builds and starts the new one within this call, unlike
            // Unity, which finishes LoadScene on the next frame.
            scenes[sceneName]();
            Engine.StartScene(Engine.Roots);
        }

        /// <summary>
        /// Progress climbs to 0.9 over the frames; on the next one the scene loads and is done.
        /// </summary>
        internal static void Frame()
        {
            foreach (AsyncOperation op in loading.ToList())
            {
                if (op.progress < 0.9f)
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    continue;
                }
                loading.Remove(op);
                LoadScene(op.scene);
                op.progress = 1f;
                op.isDone = true;
            }
        }
    }
}
