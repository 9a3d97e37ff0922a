// Stand-in for the rest of the Unity engine that src/ calls: camera, canvas, animator, screen,
// application, log, keys, PlayerPrefs (kept in a file beside the program), events, UI widgets, scene
// loading and the standard assets' cross-platform input. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Camera : Behaviour { public float fieldOfView = 60; }
    public class Canvas : Behaviour { public int sortingOrder; }
    public class Sprite : Object { }

    public enum HumanBodyBones { Spine }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        /// <summary>The child transform named after the bone.</summary>
        public Transform GetBoneTransform(HumanBodyBones bone)
        {
            return GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == bone.ToString());
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.example.game";
        public static event Action quitting;
        public static void Quit() { if (quitting != null) quitting(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public enum KeyCode { O }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    /// <summary>Kept in PlayerPrefs.txt beside the program, so values outlive a restart; written by
    /// Save and when the program ends, as Unity writes them when the application quits.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save(); }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        readonly List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate call) { calls.Add(call); }
        protected void Remove(Delegate call) { calls.Remove(call); }
        protected void Call(params object[] args)
        {
            foreach (Delegate call in calls.ToArray())
            {
                try { call.DynamicInvoke(args); }
                catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void Invoke() { Call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { Call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>What the event system does when the player clicks it: nothing while it is hidden
        /// or disabled.</summary>
        public void Click() { if (isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Main" };

        public static Scene GetActiveScene() { return active; }

        /// <summary>Ends the current scene: its objects are destroyed at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToArray()) Object.Destroy(root);
            active = new Scene { name = sceneName };
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }
}
