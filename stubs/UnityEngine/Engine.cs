// Stand-in for the Unity player loop: the host registers scene builders, loads scenes and steps
// frames (60 a second), running Start, Update, Invoke, Destroy and scene loads as Unity orders them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<GameObject> ToDestroy = new List<GameObject>();
        internal static List<(float Due, MonoBehaviour Target, string Method)> Invokes = new List<(float, MonoBehaviour, string)>();
        internal static bool Building;
        internal static string SceneToLoad;
        static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void Register(string scene, Action builder) => Scenes[scene] = builder;

        /// <summary>Every active object, parents before their children.</summary>
        public static IEnumerable<GameObject> ActiveObjects => Objects.Where(o => o.activeInHierarchy).ToList();

        public static void Reset()
        {
            Objects.Clear();
            ToDestroy.Clear();
            Invokes.Clear();
            SceneToLoad = null;
            Time.time = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            AppodealAds.Unity.Api.Appodeal.Reset();
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene.</summary>
        public static void Load(string scene)
        {
            SceneToLoad = null;
            Remove(Objects.Where(o => !o.Kept && o.transform.parent == null).ToList());
            Console.WriteLine("scene: " + scene);
            Building = true;
            try
            {
                Scenes[scene]();
            }
            finally
            {
                Building = false;
            }
            foreach (GameObject o in Objects.Where(o => o.transform.parent == null).ToList())
                Wake(o, false);
        }

        /// <summary>Runs the given number of seconds of frames.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Frame();
        }

        public static void Frame()
        {
            // Each frame here is a fixed 1/60 second scaled by timeScale, while Unity's deltaTime
            // follows the real frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            List<Component> live = ActiveObjects.SelectMany(o => o.Components).ToList();
            // Filtered as it goes, so a Start that deactivates objects keeps theirs from running.
            foreach (Component c in live.Where(c => !c.Started && c.Awoken && c.gameObject.activeInHierarchy))
            {
                c.Started = true;
                Call(c, "Start");
            }
            // Only Start and Update are called per frame in this stub, unlike Unity, which also
            // calls FixedUpdate and LateUpdate.
            foreach (Component c in live.Where(c => c.Started && c.gameObject.activeInHierarchy))
                Call(c, "Update");
            // A little slack, so that the sum of frame times meets a delay of whole frames.
            foreach (var due in Invokes.Where(i => i.Due <= Time.time + 0.0001f).OrderBy(i => i.Due).ToList())
            {
                Invokes.Remove(due);
                Call(due.Target, due.Method);
            }
            Input.EndFrame();
            Remove(ToDestroy.ToList());
            ToDestroy.Clear();
            if (SceneToLoad != null)
                Load(SceneToLoad);
        }

        internal static void Wake(GameObject o, bool enable)
        {
            if (Building || !o.activeInHierarchy)
                return;
            foreach (Component c in o.Components.ToList())
            {
                if (!c.Awoken)
                {
                    c.Awoken = true;
                    Call(c, "Awake");
                    Call(c, "OnEnable");
                }
                else if (enable)
                {
                    Call(c, "OnEnable");
                }
            }
            foreach (Transform child in o.transform.Children.ToList())
                Wake(child.gameObject, enable);
        }

        static void Remove(List<GameObject> objects)
        {
            foreach (GameObject o in objects)
            {
                // Removed scripts get no OnDisable or OnDestroy in this stub, unlike Unity, which
                // calls both when it destroys an object.
                Objects.Remove(o);
                o.transform.parent = null;
                Invokes.RemoveAll(i => i.Target.gameObject == o);
                Remove(o.transform.Children.Select(c => c.gameObject).ToList());
            }
        }

        static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                m?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 screen, where Unity reports the real one.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum KeyCode
    {
        Mouse0
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>One pointer and named keys, set by the host; a press or release shows for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>
        /// Always 0, so no touch is ever reported, unlike Unity, which counts the fingers on the
        /// screen.
        /// </summary>
        public static int touchCount => 0;
        static bool held, down, up;
        static HashSet<string> keys = new HashSet<string>();

        public static void Press(float x, float y)
        {
            mousePosition = new Vector3(x, y);
            held = down = true;
        }

        public static void Move(float x, float y) => mousePosition = new Vector3(x, y);

        public static void Release()
        {
            held = false;
            up = true;
        }

        public static void PressKey(string name) => keys.Add(name);

        internal static void EndFrame()
        {
            down = up = false;
            keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mousePosition = new Vector3();
        }

        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));

        /// <summary>
        /// The button number is ignored, so every button reports the one pointer, unlike Unity,
        /// which tracks each button apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;

        public static bool GetMouseButton(int button) => held;

        public static bool GetMouseButtonUp(int button) => up;

        public static bool GetKeyDown(KeyCode key) => down;

        public static bool GetKeyUp(KeyCode key) => up;

        public static bool GetKeyDown(string name) => keys.Contains(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints instead of quitting, unlike Unity's player, which closes.
        /// </summary>
        public static void Quit() => Console.WriteLine("quit");

        /// <summary>
        /// Prints the URL, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("url: " + url);
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Engine.SceneToLoad = sceneName;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Console.WriteLine("analytics: " + customEventName);

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics: " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
