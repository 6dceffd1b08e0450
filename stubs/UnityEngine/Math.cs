// Stand-in for Unity's math types: Mathf, Vector2, Vector3, Quaternion, Color and Random.
using System;

namespace UnityEngine {

    public static class Mathf {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Tan(float f) => (float)Math.Tan(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

        // As in Unity, zero counts as positive.
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
    }

    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public void Normalize() {
            float length = (float)Math.Sqrt(x * x + y * y);
            if (length > 1e-5f) {
                x /= length;
                y /= length;
            } else {
                x = y = 0;
            }
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero => new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void Normalize() {
            float length = (float)Math.Sqrt(x * x + y * y + z * z);
            if (length > 1e-5f) {
                x /= length;
                y /= length;
                z /= length;
            } else {
                x = y = z = 0;
            }
        }
    }

    public struct Quaternion {
        /// <summary>
        /// This Quaternion holds no components, so identity carries no rotation, where Unity's is
        /// (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random {
        /// <summary>
        /// Seeded with zero, so every run gives the same numbers, where Unity seeds its generator
        /// differently at start.
        /// </summary>
        static System.Random generator = new System.Random(0);

        public static void InitState(int seed) {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// NextDouble stays below one, so maxInclusive is never returned here, though Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }

        // The upper bound is excluded.
        public static int Range(int minInclusive, int maxExclusive) {
            return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        }
    }
}
