// Stand-in for Unity's value types and static services (UnityEngine): vectors, colours, Euler-angle
// rotations, Random, Time, Input, Debug, PlayerPrefs (kept for the run) and the Header attribute.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    // KEEPS EULER ANGLES: THE GAME ONLY TURNS THINGS ABOUT Y
    public struct Quaternion
    {
        Vector3 euler;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
        public Vector3 eulerAngles => new Vector3(Degrees(euler.x), Degrees(euler.y), Degrees(euler.z));
        static float Degrees(float a) => (a % 360 + 360) % 360;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Random
    {
        /// <summary>
        /// Unity's Random is its own generator, so a seed here gives different numbers than the
        /// same seed in Unity. Range's upper bound is exclusive, as in Unity's int overload.
        /// </summary>
        static System.Random random = new System.Random();
        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    // THE HOST SAYS EACH FRAME WHETHER THE SCREEN IS HELD
    public static class Input
    {
        static bool held, wasHeld;
        internal static void Hold(bool value) { wasHeld = held; held = value; }
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => wasHeld && !held;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
