// A plain stand-in for the Unity engine, not a rebuild of it: only the members that the game's
// scripts call, plus the player loop (PlayerLoop) that the console player drives frame by frame.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Runs the frames: scene loads, OnEnable, Start, Update, Invoke and coroutines.</summary>
    public static class PlayerLoop
    {
        /// <summary>Where host-visible effects are printed, one line each.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>The host builds the named scene's objects when it is loaded.</summary>
        public static Action<string> BuildScene;
        public static bool Quitting;
        public static readonly List<GameObject> Objects = new List<GameObject>();

        internal static string pending;
        static bool building;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<(MonoBehaviour b, string method, float left)> invokes = new();
        static readonly List<(IEnumerator routine, float wait)> routines = new();

        /// <summary>
        /// This stub never calls Awake. Unity calls Awake on each script before its OnEnable and
        /// Start.
        /// </summary>
        public static void Frame(float seconds = 1f / 60)
        {
            if (pending != null) Load();
            Time.deltaTime = seconds * Time.timeScale;
            foreach (var b in Running())
                if (started.Add(b) && Call(b, "Start") is IEnumerator e) Run(e);
            foreach (var b in Running()) Call(b, "Update");
            for (int i = 0; i < invokes.Count; i++)
            {
                var (b, method, left) = invokes[i];
                if ((left -= Time.deltaTime) > 0) invokes[i] = (b, method, left);
                else { invokes.RemoveAt(i--); Call(b, method); }
            }
            for (int i = 0; i < routines.Count; i++)
            {
                var (routine, wait) = routines[i];
                if ((wait -= Time.deltaTime) > 0) routines[i] = (routine, wait);
                else if (routine.MoveNext()) routines[i] = (routine, Wait(routine));
                else routines.RemoveAt(i--);
            }
        }

        static void Load()
        {
            string name = pending;
            pending = null;
            Objects.Clear(); started.Clear(); invokes.Clear(); routines.Clear();
            Application.loadedLevel = Array.IndexOf(Application.levels, name);
            Log("scene loaded: " + name);
            building = true;
            BuildScene(name);
            building = false;
            foreach (var go in Objects.ToArray())
                if (go.activeInHierarchy) Behaviours(go).ForEach(b => Call(b, "OnEnable"));
        }

        static MonoBehaviour[] Running() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(Behaviours).Where(b => b.enabled).ToArray();

        static List<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().ToList();

        internal static object Call(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>OnEnable for an object that has just become active in the hierarchy, and its active children.</summary>
        internal static void Enabled(GameObject go)
        {
            if (building) return;
            Behaviours(go).ForEach(b => Call(b, "OnEnable"));
            foreach (var child in go.transform.children)
                if (child.gameObject.activeSelf) Enabled(child.gameObject);
        }

        internal static void Invoke(MonoBehaviour b, string method, float time) => invokes.Add((b, method, time));

        /// <summary>Starts a coroutine: it runs to its first yield now, then resumes each frame, or after a WaitForSeconds in scaled time.</summary>
        public static void Run(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Wait(routine)));
        }

        static float Wait(IEnumerator routine) => (routine.Current as WaitForSeconds)?.seconds ?? 0;
    }

    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => PlayerLoop.Invoke(this, methodName, time);
        public static void print(object message) => PlayerLoop.Log("print: " + message);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        /// <summary>A scene object; ui objects get a RectTransform, as Unity's UI does.</summary>
        public GameObject(string name, GameObject parent = null, bool active = true, bool ui = false)
        {
            this.name = name;
            activeSelf = active;
            transform = ui ? new RectTransform() : new Transform();
            transform.gameObject = this;
            transform.name = name;
            components.Add(transform);
            if (parent != null)
            {
                transform.parent = parent.transform;
                parent.transform.children.Add(transform);
            }
            PlayerLoop.Objects.Add(this);
        }

        /// <summary>
        /// Turning an object off calls no OnDisable in this stub. Unity calls OnDisable on each
        /// enabled script of an object that leaves the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) PlayerLoop.Enabled(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A component added here gets no Awake or OnEnable at once, and its Start waits for the
        /// next Frame. In Unity, adding a script to an active object calls its Awake and OnEnable
        /// immediately.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            // A script with no method of that name is skipped silently. Unity's SendMessage logs
            // an error by default when nothing receives the message.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) PlayerLoop.Call(b, methodName, value);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public readonly List<Transform> children = new List<Transform>();
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        /// <summary>The UI alpha that LeanTween.alpha fades, kept as one number.</summary>
        public float alpha = 1;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Degrees about z, then x, then y, as Unity turns them.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);

        static Quaternion Axis(float degrees, float x, float y, float z)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The last frame's length in scaled time: 0 while paused.</summary>
        public static float deltaTime;
    }

    /// <summary>Saved keys in a plain text file (key=value lines), so they survive a restart as on a device.</summary>
    public static class PlayerPrefs
    {
        public static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        public static Dictionary<string, int> All() => File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => All().ContainsKey(key);
        public static int GetInt(string key) => All().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var all = All();
            all[key] = value;
            File.WriteAllLines(Path, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        /// <summary>The build's scenes, by build index.</summary>
        public static readonly string[] levels = { "MainMenu", "Scene Baked", "DayTime" };
        public static int loadedLevel;
        public static void LoadLevel(string name) => PlayerLoop.pending = name;
        public static void LoadLevel(int index) => LoadLevel(levels[index]);
        public static void OpenURL(string url) => PlayerLoop.Log("URL opened: " + url);

        public static void Quit()
        {
            PlayerLoop.Log("quit");
            PlayerLoop.Quitting = true;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Here material is a plain field. Unity's Renderer.material getter instead returns an
        /// instanced copy of the shared material.
        /// </summary>
        public Material material;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => PlayerLoop.Log($"sound: {clip.name} (volume {AudioListener.volume})");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
