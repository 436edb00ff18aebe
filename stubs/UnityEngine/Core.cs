// Stand-in for the Unity engine (UnityEngine): objects, components, hierarchy, frame time,
// application, input and resources. No renderer: a host program (player/) builds the scene's
// objects, calls the scripts' Awake/Start/Update by name and reads what they show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each GameObject in one static list that Find, FindGameObjectWithTag and
    /// FindObjectsOfType search, and lets the host set frame time, input, screen size and scene
    /// requests through settable statics, unlike Unity, where most of these are read-only.
    /// </summary>
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // This also returns components on inactive objects and components passed to Destroy,
            // unlike Unity, which by default skips objects on inactive GameObjects.
            return GameObject.All.SelectMany(o => o.m_components).OfType<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = GameObject.All.SelectMany(o => o.m_components).Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        /// <summary>
        /// Destruction happens at once here, unlike Unity, which defers it until after the current
        /// frame's updates; a destroyed component also stays in its GameObject's component list.
        /// </summary>
        public static void Destroy(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
            {
                GameObject.s_all.Remove(go);
                foreach (Transform child in go.transform.m_children.ToArray()) Destroy(child.gameObject);
            }
            o.m_destroyed = true;
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        bool m_active = true;

        /// <summary>Every live object, in creation order (for the host).</summary>
        public static IList<GameObject> All { get { return s_all.AsReadOnly(); } }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // A new GameObject gets a RectTransform here, unlike Unity, which gives it a plain
            // Transform.
            transform = new RectTransform();
            Attach(transform);
            s_all.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            m_components.Add(c);
        }

        public void SetActive(bool value) { m_active = value; }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return m_components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(m_components.OfType<T>());
            foreach (Transform child in transform.m_children) child.gameObject.Collect(found, includeInactive);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/')) name = name.Substring(name.LastIndexOf('/') + 1);
            // Only the last path segment is matched, and an inactive object is returned when no
            // active one matches, unlike Unity, whose Find walks the path and returns only active
            // objects.
            return s_all.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return s_all.FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        Transform m_parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 position
        {
            // World position here is the sum of the parents' local positions, ignoring their
            // rotation and scale, unlike Unity.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p)
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            // The local position is kept, so the world position moves, unlike Unity's SetParent,
            // which by default keeps the world position.
            m_parent = p;
            if (p != null) p.m_children.Add(this);
        }

        public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }
        public void Translate(Vector3 v) { localPosition = localPosition + v; }

        public void Rotate(float x, float y, float z)
        {
            Vector3 e = localRotation.eulerAngles;
            localRotation = Quaternion.Euler(e.x + x, e.y + y, e.z + z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
    }

    public static class Time
    {
        /// <summary>Seconds of the frame; the host sets it.</summary>
        public static float deltaTime { get; set; }
        /// <summary>Frames run so far; the host counts them.</summary>
        public static int frameCount { get; set; }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, PS4 = 25, PS4Player = 25, XboxOne = 27, XboxOnePlayer = 27 }

    public enum SystemLanguage { English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Spanish = 34 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The scene that LoadLevel asked for, loaded by the host after the frame.</summary>
        public static string levelToLoad { get; set; }
        /// <summary>Set by Quit: the host stops.</summary>
        public static bool isQuitting { get; set; }

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static int targetFrameRate { get; set; }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
                if (lang.StartsWith("fr")) return SystemLanguage.French;
                if (lang.StartsWith("de")) return SystemLanguage.German;
                if (lang.StartsWith("it")) return SystemLanguage.Italian;
                if (lang.StartsWith("es")) return SystemLanguage.Spanish;
                return SystemLanguage.English;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "ArcadeGameSeries");
                }
                return path;
            }
        }

        public static void LoadLevel(string name) { levelToLoad = name; }
        public static void Quit() { isQuitting = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Resources
    {
        /// <summary>The folder that holds the resources (Resources/ beside the program).</summary>
        public static string root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string found in Directory.GetFiles(dir, file + ".*"))
            {
                string ext = Path.GetExtension(found).ToLowerInvariant();
                if (ext == ".csv" || ext == ".txt") return new TextAsset(File.ReadAllText(found)) { name = file };
                if (ext == ".png") return Texture2D.FromPng(File.ReadAllBytes(found), file);
            }
            return null;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
    }

    public static class Input
    {
        static HashSet<string> s_buttons = new HashSet<string>();
        static HashSet<string> s_lastButtons = new HashSet<string>();
        static Dictionary<string, float> s_axes = new Dictionary<string, float>();

        /// <summary>Holds a button for the coming frame (the host).</summary>
        public static void SetButton(string name) { s_buttons.Add(name); }
        /// <summary>Holds an axis at a value for the coming frame (the host).</summary>
        public static void SetAxis(string name, float value) { s_axes[name] = value; }
        /// <summary>Ends a frame: what was held is released (the host).</summary>
        public static void EndFrame()
        {
            s_lastButtons = s_buttons;
            s_buttons = new HashSet<string>();
            s_axes.Clear();
        }

        /// <summary>
        /// A button name that was never set gives false here, unlike Unity, which throws for a
        /// button that is not defined in the input settings.
        /// </summary>
        public static bool GetButton(string name) { return s_buttons.Contains(name); }
        public static bool GetButtonDown(string name) { return s_buttons.Contains(name) && !s_lastButtons.Contains(name); }
        public static float GetAxis(string name) { float v; return s_axes.TryGetValue(name, out v) ? v : 0.0f; }
        /// <summary>
        /// GetAxis already gives the raw value that the host set, with no smoothing as in Unity.
        /// </summary>
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static string[] GetJoystickNames() { return new string[0]; }
    }
}
