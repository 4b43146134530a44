// Stand-in for Unity's UnityEngine (the engine is not available here): the player loop, messages,
// coroutines, scenes, input, resources and the application. Engine is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s in this stub, so Time is FrameCount / 60 (for example,
        /// 1.0 after 60 frames), unlike Unity, where the frame time follows the real clock.
        /// </summary>
        internal const float DeltaTime = 1f / 60f;

        static List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<Touch> nextTouches = new List<Touch>();
        static List<Touch> heldTouches = new List<Touch>();
        static bool loading;
        static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static List<Touch> touches = new List<Touch>();
        internal static string activeScene = "";

        internal static int FrameCount { get; private set; }
        internal static double Time => FrameCount * (double)DeltaTime;
        public static bool QuitRequested { get; internal set; }

        /// <summary>Registers a scene that the host builds in code, as Unity would load it</summary>
        public static void RegisterScene(string name, Action build) => scenes[SceneName(name)] = build;

        /// <summary>A finger's next state, one a frame; it stays down until its Ended or Canceled</summary>
        public static void AddTouch(Touch touch) => nextTouches.Add(touch);

        /// <summary>Destroys every object and clears the engine's state</summary>
        public static void Reset()
        {
            Remove(objects.ToList(), true);
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            scenes.Clear();
            nextTouches.Clear();
            heldTouches.Clear();
            touches.Clear();
            pendingScene = null;
            pendingAsync = null;
            activeScene = "";
            FrameCount = 0;
            QuitRequested = false;
            XR.XRSettings.enabled = false;
            Physics.Clear();
            AI.NavMesh.Clear();
            OVRInput.Clear();
        }

        static string SceneName(string name) => name.Substring(name.LastIndexOf('/') + 1);

        /// <summary>Destroys all but the DontDestroyOnLoad objects and builds the scene</summary>
        public static void LoadScene(string name)
        {
            name = SceneName(name);
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            Remove(objects.Where(g => !g.transform.root.gameObject.dontDestroyOnLoad).ToList(), true);
            Physics.Clear();
            AI.NavMesh.Clear();
            activeScene = name;
            Console.WriteLine("Scene loaded: " + name);
            int first = objects.Count;
            loading = true;
            try { build(); }
            finally { loading = false; }
            Activate(objects.Skip(first).ToList());
        }

        internal static void RequestLoad(string name) => pendingScene = name;

        /// <summary>One frame: Start, FixedUpdate, physics, Update, coroutines, LateUpdate, destroys and scene loads</summary>
        public static void Frame()
        {
            FrameCount++;
            // a finger held down with no new state is Stationary, with no delta, at its last position
            List<IGrouping<int, Touch>> fingers = nextTouches.GroupBy(t => t.fingerId).ToList();
            List<Touch> states = fingers.Select(g => g.First()).ToList();
            nextTouches = fingers.SelectMany(g => g.Skip(1)).ToList();
            touches = heldTouches.Where(h => !states.Any(t => t.fingerId == h.fingerId)).Concat(states).OrderBy(t => t.fingerId).ToList();
            heldTouches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToList();

            foreach (MonoBehaviour b in Behaviours(false))
            {
                if (b.started || !Running(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            SendAll("FixedUpdate");
            Physics.Step(DeltaTime);
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && FrameCount >= c.resumeFrame && Time >= c.resumeTime - 1e-6) Advance(c);
            }
            SendAll("LateUpdate");
            ProcessDestroys();

            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                pendingAsync = null;
                LoadScene(name);
            }
            else if (pendingAsync != null && ++pendingAsync.frames > 7)
            {
                // the scene switches a frame after the progress has reached 0.9
                string name = pendingAsync.sceneName;
                pendingAsync = null;
                LoadScene(name);
            }
            else if (pendingAsync != null)
            {
                // A fixed ramp of 0.15 a frame, capped at 0.9: 0.45 after three frames.
                pendingAsync.progress = Mathf.Min(0.9f, pendingAsync.frames * 0.15f);
            }
            ProcessDestroys();
            touches = new List<Touch>();
        }

        static bool Running(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours(bool started) =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(b => !started || b.started).ToList();

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours(true))
            {
                if (Running(b)) Send(b, message);
            }
        }

        internal static IEnumerable<Component> ActiveComponents(Type type) =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c));

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Component c)
        {
            if (!loading && c is MonoBehaviour b && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void Activate(IEnumerable<GameObject> activated)
        {
            if (loading) return;
            foreach (GameObject go in activated.ToList())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b.destroyed && go.activeInHierarchy) Wake(b);
                }
            }
        }

        internal static void Deactivate(IEnumerable<GameObject> deactivated)
        {
            foreach (GameObject go in deactivated)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    StopCoroutines(b);
                    if (b.awoken && b.enabled && !b.destroyed) Send(b, "OnDisable");
                }
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            List<Object> batch = toDestroy.ToList();
            toDestroy.Clear();
            foreach (Object o in batch)
            {
                if (!o) continue;
                if (o is GameObject go) Remove(go.Subtree().ToList(), false);
                else if (o is Component c) RemoveComponent(c);
                else o.destroyed = true;
            }
        }

        static void Remove(List<GameObject> gone, bool sceneUnload)
        {
            foreach (GameObject go in gone)
            {
                foreach (Component c in go.components.ToList()) RemoveComponent(c);
            }
            foreach (GameObject go in gone)
            {
                go.destroyed = true;
                if (!sceneUnload && go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
        }

        static void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b)
            {
                StopCoroutines(b);
                if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Sends a message by name to the most derived declaration, of any visibility</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : ""));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeFrame = FrameCount + 1;
            c.resumeTime = c.routine.Current is WaitForSeconds w ? Time + w.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner) => coroutines.RemoveAll(c => c.owner == (object)owner);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer in this stub; Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Unity's Quit shuts the player down; here it only sets QuitRequested for the host to
        /// read, and frames go on.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here; Unity gives the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount => Engine.touches.Count;

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= Engine.touches.Count) throw new ArgumentException("Index out of bounds.");
            return Engine.touches[index];
        }
    }

    public class TextAsset : Object
    {
        readonly string text;
        public TextAsset(string text) => this.text = text;
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>Reads a text file from the Resources folder beside the game's assembly</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            // The first file named path.* is read as text into a TextAsset whatever its kind,
            // unlike Unity, which loads the asset as its own type.
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class AsyncOperation
    {
        internal string sceneName;
        internal int frames;
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.pendingAsync = new AsyncOperation { sceneName = sceneName };

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
    }
}
