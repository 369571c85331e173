// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): only the members that
// the game's scripts and the start program call. No rendering and no sound: a GameObject tree,
// components, coroutines and simulated time, run by PlayerLoop.Frame as the Unity player would.
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Live(Object o) => o is null || o.destroyed ? null : o;

        /// <summary>
        /// Destroy acts at once and takes only GameObjects, so a component passed in fails the
        /// cast; Unity destroys components too and waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.transform.parent = null;
            foreach (GameObject g in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(g);
            }
        }

        // Copies the object's GameObject tree; references inside the tree point at the copies.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = original as GameObject ?? ((Component)(object)original).gameObject;
            Copy(root, map);
            foreach (Object copy in map.Values)
                for (Type t = copy.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(copy);
                        if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(copy, mapped);
                        else if (v is UnityEvent) f.SetValue(copy, new UnityEvent());
                        else if (v is IList list && f.FieldType.IsGenericType)
                        {
                            IList copied = (IList)Activator.CreateInstance(f.FieldType);
                            foreach (Object item in list) copied.Add(map[item]);
                            f.SetValue(copy, copied);
                        }
                    }
            ((GameObject)map[root]).transform.parent = parent;
            return (T)map[original];
        }

        static void Copy(GameObject go, Dictionary<Object, Object> map)
        {
            map[go] = (Object)go.MemberwiseClone();
            GameObject.all.Add((GameObject)map[go]);
            foreach (Component c in go.components) map[c] = (Object)c.MemberwiseClone();
            foreach (Transform child in go.transform.children) Copy(child.gameObject, map);
        }

        public static T FindObjectOfType<T>() where T : Object => GameObject.Active<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.Active<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal string scene = SceneManager.loading;
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        internal static List<GameObject> Roots() => all.Where(g => g.transform.parent == null).ToList();
        internal static List<T> Active<T>() => Roots().SelectMany(g => g.GetComponentsInChildren<T>()).ToList();
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            !includeInactive && !activeSelf ? new T[0] : components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(new PlayerLoop.Routine { owner = this, steps = routine });
        public void StopAllCoroutines() => PlayerLoop.routines.RemoveAll(r => r.owner == this);
        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class ScriptableObject : Object { }
    public class CanvasGroup : Component { public bool interactable = true; }
    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1, time;

        public void Play() => Debug.Log(string.Format(CultureInfo.InvariantCulture, "(sound) {0} at pitch {1:0.##}", clip.name, pitch));
    }

    // The player's loop: what the Unity player does each frame.
    public static class PlayerLoop
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; }
        internal static List<Routine> routines = new List<Routine>();

        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            // Awake runs here at the first frame after the object appears; Unity calls it while
            // the object is loaded or instantiated.
            foreach (MonoBehaviour b in GameObject.Active<MonoBehaviour>()) if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (MonoBehaviour b in GameObject.Active<MonoBehaviour>()) if (b.enabled && !b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in GameObject.Active<MonoBehaviour>()) if (b.enabled && b.started) b.Call("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed) routines.Remove(r);
                else if (routines.Contains(r) && r.frame < Time.frameCount && !(r.steps.Current is CustomYieldInstruction y && y.keepWaiting)) Resume(r);
            }
        }

        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            if (r.steps.MoveNext())
            {
                r.frame = Time.frameCount;
                routines.Add(r);
            }
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSeconds : CustomYieldInstruction
    {
        float end;
        public WaitForSeconds(float seconds) { end = Time.time + seconds; }
        public override bool keepWaiting => Time.time < end;
    }

    public class WaitUntil : CustomYieldInstruction
    {
        Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    // Fetches an http or file URL at once; text is empty and error set when that fails.
    public class WWW : CustomYieldInstruction
    {
        public string text = "", error;

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                // The fetch blocks until it is done; Unity's WWW downloads in the background and
                // keeps waiting until it finishes.
                text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : new HttpClient().GetStringAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public override bool keepWaiting => false;
    }

    public class AsyncOperation { public bool isDone = true; }

    public static class Time
    {
        public static float time, deltaTime, timeSinceLevelLoad, timeScale = 1;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English, French, German, Polish, Spanish }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "MusicGame");
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.English;

        /// <summary>
        /// Unlike Unity, where persistentDataPath is read-only, this stub lets the path be set and
        /// creates the folder whenever it is read.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath).FullName; }
            set { dataPath = value; }
        }
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        /// <summary>
        /// Prefs are kept as key=value lines in a text file under persistentDataPath, and only ints
        /// are held; Unity's PlayerPrefs also holds floats and strings.
        /// </summary>
        static Dictionary<string, int> Read() => File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            // Any file found is returned as a TextAsset, so asking for another type gives null;
            // Unity loads assets of any type.
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public struct Color { public float r, g, b, a; }

    public class SerializeField : Attribute { }
    public class SpaceAttribute : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class CreateAssetMenuAttribute : Attribute { public string menuName; }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    // Scene files are not written: the start program registers a builder per scene name.
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string loading;

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            loading = sceneName;
            // The scene is built at once and the returned operation is already done; in Unity the
            // load finishes on a later frame.
            builders[sceneName]();
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            GameObject.Roots().Where(g => g.scene == sceneName).ToList().ForEach(Object.Destroy);
            return new AsyncOperation();
        }
    }
}
