// Stand-in for the rest of UnityEngine that the scripts use (Unity is not here): math types, Debug,
// Application, PlayerPrefs (a file in persistentDataPath), Resources (the copied Resources folder),
// Animation (a clip plays for a short fixed time), audio that records what plays, input, camera,
// render-side placeholders and the attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
  /// <summary>
  /// Covers the value types, math helpers and engine services the scripts call, each in its
  /// plainest form: PlayerPrefs holds strings in memory and writes them as tab-separated lines only
  /// on Save, Resources reads text files beside the program, and Animation and AudioSource only
  /// track what was asked to play.
  /// </summary>
  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero { get { return new Vector2(0, 0); } }
    public static Vector2 right { get { return new Vector2(1, 0); } }
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
    public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    public override string ToString() { return "(" + x + ", " + y + ")"; }
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
    public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
  }

  // rotation kept as its Euler angles: the scripts only set identity or turn about y
  public struct Quaternion
  {
    public Vector3 eulerAngles;
    public static Quaternion identity { get { return new Quaternion(); } }
    public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white { get { return new Color(1, 1, 1); } }
    public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
  }

  public struct Rect
  {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
  }

  public static class Mathf
  {
    public static int Min(int a, int b) { return Math.Min(a, b); }
    public static float Min(float a, float b) { return Math.Min(a, b); }
    public static int Max(int a, int b) { return Math.Max(a, b); }
    public static float Max(float a, float b) { return Math.Max(a, b); }
    public static int Clamp(int v, int min, int max) { return Math.Clamp(v, min, max); }
    public static float Clamp01(float v) { return Math.Clamp(v, 0f, 1f); }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
  }

  public static class Random
  {
    static System.Random random = new System.Random();
    public static void InitState(int seed) { random = new System.Random(seed); }
    public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    /// <summary>
    /// The result never reaches max, since NextDouble is below 1, while Unity's float Range
    /// includes max.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
  }

  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(message); }
  }

  public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

  public static class Application
  {
    /// <summary>
    /// Always LinuxPlayer, unlike Unity, which reports the platform it runs on.
    /// </summary>
    public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    public static int targetFrameRate = 60;
    // a per-user folder; tests point it elsewhere
    public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TamaDagashiya");
    /// <summary>
    /// Only logs the address; nothing is opened.
    /// </summary>
    public static void OpenURL(string url) { Debug.Log("[Application] OpenURL: " + url); }
  }

  public static class PlayerPrefs
  {
    static Dictionary<string, string> prefs;

    static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

    static Dictionary<string, string> Prefs
    {
      get
      {
        if (prefs != null) return prefs;
        prefs = new Dictionary<string, string>();
        if (System.IO.File.Exists(File))
          foreach (var line in System.IO.File.ReadAllLines(File))
          {
            int tab = line.IndexOf('\t');
            if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
          }
        return prefs;
      }
    }

    internal static void Reload() { prefs = null; }
    /// <summary>
    /// Parses any stored string, so a key set with SetString("k", "12") gives 12 here, unlike
    /// Unity, which returns the default for a key saved as a string.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
    public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
    public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out var v) ? v : defaultValue; }
    public static void SetString(string key, string value) { Prefs[key] = value; }
    public static void DeleteAll() { Prefs.Clear(); }

    public static void Save()
    {
      Directory.CreateDirectory(Application.persistentDataPath);
      var lines = new List<string>();
      foreach (var p in Prefs) lines.Add(p.Key + "\t" + p.Value.Replace("\n", "\\n"));
      System.IO.File.WriteAllLines(File, lines);
    }
  }

  public class TextAsset : Object
  {
    public string text;
  }

  public static class Resources
  {
    // a text file of the Resources folder copied beside the program, named without its extension
    public static Object Load(string path)
    {
      string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
      string dir = Path.GetDirectoryName(full);
      if (!Directory.Exists(dir)) return null;
      foreach (var file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
        return new TextAsset { name = Path.GetFileName(path), text = System.IO.File.ReadAllText(file) };
      return null;
    }
  }

  public class Animation : Behaviour
  {
    public string clip = "";
    public float length = 0.5f;
    public bool playAutomatically = true;
    string playing;
    float end;

    void OnEnable() { if (playAutomatically) Play(); }
    public bool Play() { return Play(clip); }
    /// <summary>
    /// Returns true for any name, unlike Unity, which returns false when the clip does not exist;
    /// each clip counts as playing for length seconds.
    /// </summary>
    public bool Play(string animation) { playing = animation; end = Time.time + length; return true; }
    public void CrossFade(string animation) { Play(animation); }
    public bool isPlaying { get { return playing != null && Time.time < end; } }
    public bool IsPlaying(string name) { return isPlaying && playing == name; }
    public void Stop() { playing = null; }
  }

  public class AudioClip : Object { }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    public bool mute;
    public bool isPlaying { get; private set; }
    public readonly List<AudioClip> oneShots = new List<AudioClip>();
    public void Play() { isPlaying = true; }
    public void Pause() { isPlaying = false; }
    public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { oneShots.Add(clip); }
  }

  public static class Input
  {
    // set by the player's touch: a press at a screen point held for a frame
    public static bool pressed;
    public static Vector3 mousePosition;
    public static bool GetMouseButton(int button) { return button == 0 && pressed; }
  }

  public class Camera : Behaviour
  {
    /// <summary>
    /// Returns the point unchanged, unlike Unity, which maps it through the camera's projection.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
  }

  public static class Screen
  {
    public static int width = 1136;
    public static int height = 640;
  }

  public class Renderer : Component { public string sortingLayerName = "Default"; }
  public class Sprite : Object { }
  public class SpriteRenderer : Renderer
  {
    public Sprite sprite;
    public Color color = Color.white;
  }
  public class ParticleSystem : Component
  {
    /// <summary>
    /// Does nothing: no particles exist here.
    /// </summary>
    public void Emit(int count) { }
  }

  public class Texture : Object
  {
    public int width, height;
  }

  // the renderer is not rebuilt: a read of the screen gives a blank image
  public class Texture2D : Texture
  {
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    public void ReadPixels(Rect source, int destX, int destY) { }
    public void Apply() { }

    public byte[] EncodeToPNG()
    {
      var raw = new MemoryStream();
      using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
        for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3]);
      var png = new MemoryStream();
      png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
      var header = new byte[13];
      BigEndian(header, 0, width); BigEndian(header, 4, height);
      header[8] = 8; header[9] = 2;
      Chunk(png, "IHDR", header);
      Chunk(png, "IDAT", raw.ToArray());
      Chunk(png, "IEND", new byte[0]);
      return png.ToArray();
    }

    static void BigEndian(byte[] b, int at, int v) { for (int i = 0; i < 4; i++) b[at + i] = (byte)(v >> (24 - 8 * i)); }

    static void Chunk(Stream s, string type, byte[] data)
    {
      var b = new byte[12 + data.Length];
      BigEndian(b, 0, data.Length);
      for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
      data.CopyTo(b, 8);
      uint crc = 0xffffffff;
      for (int i = 4; i < 8 + data.Length; i++)
      {
        crc ^= b[i];
        for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xedb88320 & (uint)-(int)(crc & 1));
      }
      BigEndian(b, 8 + data.Length, (int)~crc);
      s.Write(b);
    }
  }

  public static class AndroidJNI
  {
    public static int AttachCurrentThread() { return 0; }
  }

  [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
  [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
  [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
  [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute
  {
    public readonly Type type;
    public RequireComponent(Type type) { this.type = type; }
  }
}
