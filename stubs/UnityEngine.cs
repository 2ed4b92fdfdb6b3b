// Stand-in for the Unity engine and its Android bridge, which can't be had here: only the members
// that the scripts in src/ and the start call. One scene, kept as a list of objects; no hierarchy,
// rendering or sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity with one flat list of objects: each GameObject constructor adds itself to the
    /// list, and a scene load removes every object that is not kept. Component methods are called
    /// by reflection.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool kept;

        public static void DontDestroyOnLoad(Object target) { target.kept = true; }

        /// <summary>
        /// Removes the object at once, whereas Unity destroys it only at the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj) { GameObject.scene.Remove((GameObject)obj); }

        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public string tag;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            AddComponent<Transform>();
        }

        public void SetActive(bool value) { activeSelf = value; }

        public static GameObject Find(string name) { return scene.FirstOrDefault(o => o.activeSelf && o.name == name); }

        /// <summary>
        /// A tag that matches nothing gives null in this stub, whereas Unity throws when the tag is
        /// not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return scene.FirstOrDefault(o => o.activeSelf && o.tag == tag); }

        // Runs the new component's Awake, as the engine does.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // No hierarchy here: the object itself is the only one looked at.
        public T GetComponentInChildren<T>() { return GetComponent<T>(); }

        /// <summary>
        /// Components that lack the method are skipped silently, whereas Unity by default logs an
        /// error when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray()) Call(component, methodName);
        }

        static void Call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.GetComponent<Transform>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component { }

    public class MonoBehaviour : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/<path>.txt beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored, and a missing file throws here, whereas Unity returns
            // null.
            return new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
        }
    }

    // Values last between runs in playerprefs.txt in the working directory, key=value a line.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key) { return HasKey(key) ? int.Parse(values[key]) : 0; }

        public static string GetString(string key) { return HasKey(key) ? values[key] : ""; }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Writes the file on every set, whereas Unity writes prefs to disk only on Save or
            // when the application quits.
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(file);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool isPlaying = true;

        public static void Quit() { isPlaying = false; }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.Load(name); }
    }

    // Unity's Android bridge: Java objects are only their class name and arguments here.
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public string className;
        public object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        // The stand-in has one thread, so the UI thread's runnable runs at once; a toast made by
        // makeText(context, text, duration) prints its text when shown.
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            if (methodName == "show") Console.WriteLine("Toast: " + ((AndroidJavaObject)this.args[1]).args[0]);
        }

        public T Call<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(methodName, args); }

        public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(int) ? default(T) : (T)(object)new AndroidJavaObject(fieldName); }

        public T CallStatic<T>(string methodName, params object[] args) { return (T)(object)new AndroidJavaObject(className, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component { }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Load(sceneBuildIndex); }

        // Every object not kept by DontDestroyOnLoad goes with the old scene.
        internal static void Load(object scene)
        {
            GameObject.scene.RemoveAll(o => !o.kept);
            Console.WriteLine("Scene loaded: " + scene);
        }
    }
}
