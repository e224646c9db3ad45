// Stand-in for the Unity engine, written for this project from what the scripts of src/ call:
// vectors, maths, random numbers, time, keyboard and log.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return a + (b - a) * t;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);
        public float sqrMagnitude => x * x + y * y + z * z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Random
    {
        /// <summary>
        /// The float Range draws from NextDouble, which stays below 1, so it never returns max
        /// exactly; Unity's float Range can return max.
        /// </summary>
        private static readonly System.Random random = new System.Random();

        /// <summary>min to max, max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>min to max.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>One fixed step and one update a frame, 0.02 s each.</summary>
    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s in this stub; in Unity deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float timeSinceLevelLoad => Engine.Frames * deltaTime;
    }

    public enum KeyCode
    {
        A, D, R, W, Space, Escape, UpArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log.WriteLine(message);
    }
}
