// Stand-in for the Unity engine's services (UnityEngine): time, the log, PlayerPrefs (kept in a file
// in the working directory), scene loading, camera, sound (a played clip is a log line), sprites,
// particles, animator, renderer, the IMGUI button, device info and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum LogType { Error, Log }

    public static class Debug
    {
        public static void Log(object message) { Application.Write(message, LogType.Log); }
        public static void LogError(object message) { Application.Write(message, LogType.Error); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Write(object message, LogType type)
        {
            // This stub always passes an empty stack trace, while Unity passes the trace of the
            // logged message.
            logMessageReceived?.Invoke(message == null ? "Null" : message.ToString(), string.Empty, type);
        }
        public static string loadedLevelName { get { return Engine.activeScene; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    /// <summary>Kept as JSON in PlayerPrefs.json in the working directory, written by Save.</summary>
    public static class PlayerPrefs
    {
        const string FilePath = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }
        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This stub builds the value from the machine name, so two machines with the same name get
        /// the same identifier; Unity reads an identifier specific to the device instead.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "device-" + Environment.MachineName.ToLowerInvariant(); } }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // This checks only the tag and whether the object is active, while Unity's
                // Camera.main also skips Camera components that are disabled.
                return Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { if (clip != null) Debug.Log("Sound: " + clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { if (clip != null) Debug.Log("Sound: " + clip.name); }
    }

    /// <summary>Plays from its creation (play on awake) for its duration, or until stopped when looping.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool enableEmission = true;
        [NonSerialized] float playStart = Time.time;
        [NonSerialized] bool stopped;

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren)) { p.playStart = Time.time; p.stopped = false; }
        }
        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren)) p.stopped = true;
        }
        public bool IsAlive(bool withChildren = true)
        {
            return Systems(withChildren).Any(p => !p.stopped && (p.loop || Time.time - p.playStart < p.duration));
        }
        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The body is empty, so no trigger is set and no transition happens, unlike Unity's
        /// Animator.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
    }
    public static class GUI
    {
        /// <summary>True in the frame in which the host taps the button with this label.</summary>
        public static bool Button(Rect position, string text) { return Engine.GuiButton(text); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class ExecuteInEditMode : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    using System.Linq;
    public struct Scene
    {
        public string name;
        public GameObject[] GetRootGameObjects() { return Engine.Roots().ToArray(); }
    }
    public static class SceneManager
    {
        /// <summary>Takes effect at the next frame.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public class UnityEventBase { }
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.SocialPlatforms { }
