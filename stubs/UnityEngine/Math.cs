// Stand-in for Unity's maths types (not Unity): vectors, rotations kept as Euler angles, and random
// numbers.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : z; }
        }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)System.Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return System.Math.Abs(f); }
        public static float Min(float a, float b) { return System.Math.Min(a, b); }
        public static float Max(float a, float b) { return System.Math.Max(a, b); }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static float value { get { return (float)_random.NextDouble(); } }

        // The upper bound is excluded for ints and included for floats.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive < maxExclusive ? _random.Next(minInclusive, maxExclusive) : minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + value * (maxInclusive - minInclusive);
        }
    }
}
