// Stand-in for the Unity engine: value types, settings, saving, audio and the small services the game's scripts call.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1, time, deltaTime, unscaledTime;
        public static int frameCount;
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
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        // Degrees, turned about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float r = System.MathF.PI / 360;
            float sx = System.MathF.Sin(x * r), cx = System.MathF.Cos(x * r), sy = System.MathF.Sin(y * r), cy = System.MathF.Cos(y * r), sz = System.MathF.Sin(z * r), cz = System.MathF.Cos(z * r);
            return new Quaternion(cz * cy * sx + cx * sy * sz, cz * cx * sy - cy * sx * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public override string ToString() { return $"RGBA({r}, {g}, {b}, {a})"; }
    }

    public struct Matrix4x4 { }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    public static class Random
    {
        static System.Random r = new System.Random();
        public static void InitState(int seed) { r = new System.Random(seed); }
        public static int Range(int min, int max) { return min < max ? r.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (float)r.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogWarning(object message) { System.Console.WriteLine("Uyari: " + message); }
        public static void LogError(object message) { System.Console.WriteLine("Hata: " + message); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application { public static int targetFrameRate = -1; }

    public static class QualitySettings
    {
        internal static int seviye;
        public static void SetQualityLevel(int index) { seviye = index; }
    }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9;
        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get { return Motor.Nesneler().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component { }
    public class Renderer : Component { }

    public static class AudioListener { public static float volume = 1; }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
        public bool LoadAudioData() { return true; }
    }

    // Plays nothing aloud: it keeps the clip's real play time, so isPlaying ends with the clip.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true, ignoreListenerPause, ignoreListenerVolume;
        float basladi = -1;
        public void Play() { basladi = Time.unscaledTime; }
        public void Stop() { basladi = -1; }
        public bool isPlaying { get { return basladi >= 0 && clip != null && (loop || Time.unscaledTime - basladi < clip.length); } }
    }

    // Assets under Resources, registered by the start program.
    public static class Resources
    {
        internal static Dictionary<string, List<Object>> varliklar = new Dictionary<string, List<Object>>();
        public static void Ekle(string yol, params Object[] varlik)
        {
            if (!varliklar.ContainsKey(yol)) varliklar[yol] = new List<Object>();
            varliklar[yol].AddRange(varlik);
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (!varliklar.TryGetValue(path, out var l)) return new T[0];
            return l.Select(o => o is GameObject g ? g.GetComponent<T>() : o as T).Where(o => o != null).ToArray();
        }
    }

    // Keys kept in the JSON file named by PLAYERPREFS, written at each change.
    public static class PlayerPrefs
    {
        internal class Kayit
        {
            public Dictionary<string, int> Int = new Dictionary<string, int>();
            public Dictionary<string, string> String = new Dictionary<string, string>();
        }
        internal static Kayit veri;
        static string Dosya { get { return System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json"; } }
        static Kayit V { get { return veri ??= File.Exists(Dosya) ? JsonUtility.FromJson<Kayit>(File.ReadAllText(Dosya)) : new Kayit(); } }
        static void Yaz() { File.WriteAllText(Dosya, JsonUtility.ToJson(V)); }

        public static int GetInt(string key, int defaultValue = 0) { return V.Int.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key) { return V.String.TryGetValue(key, out string v) ? v : ""; }
        public static void SetInt(string key, int value) { V.Int[key] = value; Yaz(); }
        public static void SetString(string key, string value) { V.String[key] = value; Yaz(); }
        public static bool HasKey(string key) { return V.Int.ContainsKey(key) || V.String.ContainsKey(key); }
        public static void DeleteKey(string key) { V.Int.Remove(key); V.String.Remove(key); Yaz(); }
    }

    // Public fields, as the engine's serializer writes them.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions ayar = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), ayar); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, ayar); }
    }

    // A real HTTP GET, done in the constructor.
    public class WWW
    {
        public string text = "", error;
        public WWW(string url)
        {
            try
            {
                var cevap = Networking.Baglanti.Istemci.GetAsync(url).Result;
                text = cevap.Content.ReadAsStringAsync().Result;
                if (!cevap.IsSuccessStatusCode) error = cevap.StatusCode.ToString();
            }
            catch (System.Exception e) { error = e.GetBaseException().Message; }
        }
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }
}

namespace UnityEngine.Networking
{
    internal static class Baglanti
    {
        internal static readonly System.Net.Http.HttpClient Istemci = new System.Net.Http.HttpClient { Timeout = System.TimeSpan.FromSeconds(5) };
    }
}
