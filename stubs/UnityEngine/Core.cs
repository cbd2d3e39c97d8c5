// Stand-in for the Unity engine: time, screen, application settings, PlayerPrefs kept in a file,
// logging to standard output, Resources with blank placeholders for missing art, the attributes,
// and the asset and scene component types the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get { return EngineHost.FrameStep * timeScale; } }
        public static float unscaledDeltaTime { get { return EngineHost.FrameStep; } }
        /// <summary>
        /// The setter ignores its value and the getter always gives the frame step, unlike Unity,
        /// where a value set on fixedDeltaTime is kept.
        /// </summary>
        public static float fixedDeltaTime { get { return EngineHost.FrameStep; } set { } }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)(DateTime.UtcNow - s_Start).TotalSeconds; } }
        static readonly DateTime s_Start = DateTime.UtcNow;
        internal static void Advance(float dt) { time += dt; frameCount++; }
        internal static void Reset() { time = 0; frameCount = 0; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, LinuxPlayer }

    /// <summary>Paths and settings the host sets; internetReachability is what the host's "net" sets.</summary>
    public static class Application
    {
        static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
            set { s_PersistentDataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string streamingAssetsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets");
        public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public static string productName = "Game";
        public static string version = "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Fixed values that do not follow the platform field, whereas Unity reports these from the
        /// platform actually running.
        /// </summary>
        public static bool isMobilePlatform { get { return true; } }
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// Only raises quitRequested and the program keeps running, where a built Unity player
        /// would close.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    /// <summary>Kept in PlayerPrefs.txt under persistentDataPath, one escaped "kind key value" line each.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split(' ');
                        if (p.Length != 3) continue;
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        s_Values[key] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
                    }
                return s_Values;
            }
        }

        internal static void Reload() { s_Values = null; }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, where Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + " " + Uri.EscapeDataString(kv.Key) + " " +
                Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        public static IDictionary<string, object> All { get { return new Dictionary<string, object>(Values); } }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
    }

    public static class Debug
    {
        /// <summary>Every line logged, kept for tests; printed to standard output.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static bool Quiet;
        static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            lock (Lines)
            {
                Lines.Add(line);
                if (Lines.Count > 5000) Lines.RemoveRange(0, 1000);
            }
            if (!Quiet) Console.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
    }

    /// <summary>Assets the host registered by path; a sprite, texture, material or audio clip with no
    /// art is a blank placeholder named after its path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { s_Assets[path] = asset; }
        internal static void Clear() { s_Placeholders.Clear(); }

        public static Object Load(string path)
        {
            Object o;
            return s_Assets.TryGetValue(path, out o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            if (o != null && type.IsInstanceOfType(o)) return o;
            // Where Unity returns null for a path with no asset of that type, this returns a blank
            // placeholder for sprite, texture, material and audio clip types. It gives null only
            // for other types.
            return Placeholder(path, type);
        }
        /// <summary>The blank placeholder of that kind for the path, or null for other kinds.</summary>
        public static Object Placeholder(string path, Type type)
        {
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type != typeof(Sprite) && type != typeof(Texture2D) && type != typeof(Material) && type != typeof(AudioClip)) return null;
            string key = type.Name + ":" + path;
            Object o;
            if (!s_Placeholders.TryGetValue(key, out o) || !o)
            {
                o = type == typeof(Sprite) ? Sprite.Create(new Texture2D(4, 4) { name = path }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f))
                    : (Object)Activator.CreateInstance(type, true);
                o.name = path;
                s_Placeholders[key] = o;
            }
            return o;
        }
        /// <summary>
        /// Both are empty here, while in Unity they free asset memory.
        /// </summary>
        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object o) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
        public RequireComponent(Type a, Type b, Type c) { m_Type0 = a; m_Type1 = b; m_Type2 = c; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }

    // ---- assets --------------------------------------------------------------------------------

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Pixels are kept as colours; EncodeToPNG writes a real PNG of them.</summary>
    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = Enumerable.Repeat(Color.white, width * height).ToArray(); }
        Texture2D() : this(4, 4) { }
        public Color GetPixel(int x, int y) { return m_Pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color c) { m_Pixels[y * width + x] = c; }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        public byte[] EncodeToPNG() { return Png.Encode(width, height, m_Pixels); }
        /// <summary>
        /// Returns PNG bytes, not the JPEG data Unity's EncodeToJPG gives.
        /// </summary>
        public byte[] EncodeToJPG() { return EncodeToPNG(); }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public sealed class AudioClip : Object
    {
        public float length;
    }

    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }

    // ---- scene components --------------------------------------------------------------------

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Gives whatever camera FindObjectOfType finds, regardless of tag, where Unity's
        /// Camera.main takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public float depth;
        public int cullingMask = -1;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
        public RenderMode renderMode = RenderMode.ScreenSpaceCamera;
        public int sortingOrder;
        public float planeDistance = 100;
    }

    /// <summary>Plays nothing aloud: it keeps what is playing so the host and tests can see it.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        [NonSerialized] bool m_Playing;
        /// <summary>Every clip started on any source, in order.</summary>
        public static readonly List<string> Played = new List<string>();
        /// <summary>
        /// Muting makes isPlaying false here, while a muted Unity source still plays and reports
        /// true. Playback also never ends on its own, so a non-looping clip stays playing until
        /// Stop or Pause.
        /// </summary>
        public bool isPlaying { get { return m_Playing && !mute; } }
        public void Play()
        {
            m_Playing = clip != null;
            if (clip != null) Played.Add(clip.name);
        }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        /// <summary>
        /// A muted source records nothing and volumeScale is ignored, where Unity still plays the
        /// one-shot silently at the scaled volume.
        /// </summary>
        public void PlayOneShot(AudioClip c) { if (c != null && !mute) Played.Add(c.name); }
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        [NonSerialized] bool m_Playing;
        public bool isPlaying { get { return m_Playing; } }
        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }
}
