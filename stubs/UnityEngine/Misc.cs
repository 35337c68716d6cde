// A stand-in for the Unity engine: application, saved values, resources, screen, input, time,
// logging, camera, audio, animation, rendering and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name) => Engine.RequestLoad(Engine.scenes.FindIndex(s => s.name == name));
        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        public static string loadedLevelName => Engine.scenes[Engine.sceneIndex].name;
        public static int loadedLevel => Engine.sceneIndex;
        public static int levelCount => Engine.scenes.Count;
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static void Quit() => Engine.quit = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string File => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt";

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (System.IO.File.Exists(File))
                foreach (var line in System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                    values[line[0]] = line[1] == "int" ? int.Parse(line[2]) : line[1] == "float" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
            return values;
        }

        /// <summary>
        /// Every set rewrites the whole file at once here, while Unity keeps changes in memory
        /// until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values()[key] = value;
            Save();
        }

        static void Save() => System.IO.File.WriteAllLines(File, values.Select(p =>
            p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        static T Get<T>(string key, T fallback) => Values().TryGetValue(key, out var v) && v is T t ? t : fallback;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            Engine.world.SelectMany(g => new Object[] { g }.Concat(g.components)).OfType<T>().ToArray();

        /// <summary>
        /// Only .csv and .txt files load here, as TextAssets, and .wav or .ogg files load as
        /// AudioClips that hold no sound data; Unity loads any imported asset type.
        /// </summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (name == "" || !Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, name + ".*"))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                if (ext == ".csv" || ext == ".txt") return new TextAsset { name = name, text = System.IO.File.ReadAllText(file) };
                if (ext == ".wav" || ext == ".ogg") return new AudioClip { name = name };
            }
            return null;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static Resolution[] resolutions => Engine.displayModes.ToArray();
        /// <summary>
        /// Only the stored size changes and the fullscreen flag is ignored, while Unity switches
        /// the actual display mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, PageUp = 280, PageDown = 281
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key) && !Engine.lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.keys.Contains(key) && Engine.lastKeys.Contains(key);
        public static bool GetMouseButton(int button) => Engine.buttons.Contains(button);
        public static bool GetMouseButtonDown(int button) => Engine.buttons.Contains(button) && !Engine.lastButtons.Contains(button);
        public static Vector3 mousePosition => Engine.mousePosition;
        /// <summary>
        /// Every axis but the scroll wheel reads 0 here, while Unity reads the axes set up in its
        /// Input Manager.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? Engine.scroll : 0;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, so time is frames times 0.02 (frame 50 gives 1.0); in Unity
        /// deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => (float)(Engine.frame * 0.02);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Draws nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float depth;
        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>
        /// Always projects as an orthographic camera whose half-height is orthographicSize; Unity
        /// also handles perspective cameras.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float u = 2 * orthographicSize / Screen.height;
            return new Ray(transform.position + transform.right * ((p.x - Screen.width / 2f) * u) + transform.up * ((p.y - Screen.height / 2f) * u), transform.forward);
        }
    }

    public class GUILayer : Behaviour { }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        bool playing;
        /// <summary>
        /// Play only sets a flag and makes no sound, and isPlaying stays true until Stop, while in
        /// Unity it turns false when the clip ends.
        /// </summary>
        public bool isPlaying => playing && clip;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        // no clips here: the host gives the current state
        public string state = "idle";
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        internal override void Cloned() => parameters = new Dictionary<string, bool>(parameters);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// A trigger stays set until ResetTrigger, because no state machine consumes it as Unity's
        /// does.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInt(string name, int value) => values[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => values[name] = value;
        public Vector2 GetTextureOffset(string name) => values.TryGetValue(name, out var v) ? (Vector2)v : default;
        internal Material Copy() { var m = new Material { name = name }; foreach (var p in values) m.values[p.Key] = p.Value; return m; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        public Material material { get { return shared ?? (shared = new Material { name = name }); } set { shared = value; } }
        internal override void Cloned() => shared = shared?.Copy();
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5,
        OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10
    }
}
