// A stand-in for the Unity engine: vectors, colours, rects and the static services the scripts read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"(x:{x:0.000}, y:{y:0.000}, width:{width:0.000}, height:{height:0.000})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    /// <summary>Seeded once, so that a run with the same input repeats itself.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random(0);
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float value => (float)rng.NextDouble();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    /// <summary>A frame is a fixed step of 0.02 s.</summary>
    public static class Time
    {
        internal static int frame;
        public static float time => (float)(frame * 0.02);
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>The host names the keys and buttons pressed in each frame.</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

        /// <summary>Sets the names held this frame; with press, all of them count as newly pressed.</summary>
        public static void SetKeys(IEnumerable<string> names, bool press)
        {
            var now = new HashSet<string>(names);
            down = new HashSet<string>(now);
            if (!press) down.ExceptWith(held);
            held = now;
        }

        public static bool anyKeyDown => down.Count > 0;
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static float GetAxis(string axis) =>
            axis != "Horizontal" ? 0 : held.Contains("left") ? -1 : held.Contains("right") ? 1 : 0;
    }
}
