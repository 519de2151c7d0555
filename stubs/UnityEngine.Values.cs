// Stand-in for the Unity engine's value types and small services (UnityEngine): vectors,
// quaternions, colours, Mathf, Random, Time, Application, PlayerPrefs, Input, Physics, Debug,
// AudioListener and Screen, with only the members the scripts call. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Degrees about z, then x, then y, as the engine turns them.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));

        internal static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            float half = degrees * MathF.PI / 360f, s = MathF.Sin(half) / axis.magnitude;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);

        public float this[int index]
        {
            get => index switch { 0 => r, 1 => g, 2 => b, 3 => a, _ => throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!") };
            set
            {
                switch (index)
                {
                    case 0: r = value; break;
                    case 1: g = value; break;
                    case 2: b = value; break;
                    case 3: a = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Color index(" + index + ")!");
                }
            }
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Abs(float f) => Math.Abs(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>
        /// NextDouble never reaches 1, while Unity's Random.value can return 1.
        /// </summary>
        public static float value => (float)source.NextDouble();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Nothing here reads timeScale: Engine.Frame advances time and deltaTime by the full step.
        /// In Unity, a scale of 0 stops both.
        /// </summary>
        public static float timeScale = 1;
    }

    public static class Application
    {
        static int level;

        [Obsolete("Use SceneManager.GetActiveScene().buildIndex")]
        public static int loadedLevel => level;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, lets the host build the new
        /// scene (Engine.BuildScene), then sends OnLevelWasLoaded to the scripts still active.</summary>
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index)
        {
            level = index;
            foreach (var root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(root);
            Engine.BuildScene?.Invoke(index);
            foreach (var script in Engine.scripts.ToList().Where(s => s && s.gameObject.activeInHierarchy)) script.Call("OnLevelWasLoaded", index);
        }

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { }
    }

    /// <summary>Reads what the host sets with SetKey, SetAxis and mousePosition.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Physics
    {
        /// <summary>Colliders of active objects whose position lies within radius of center.</summary>
        public static Collider[] OverlapSphere(Vector3 center, float radius) =>
            Object.FindObjectsOfType<Collider>().Where(c => (c.transform.position - center).magnitude <= radius).ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, not the display's size as in Unity.
        /// </summary>
        public static int width = 800, height = 600;
    }
}
