// Stands in for the Unity engine's value types (see Core.cs): only what the game's scripts call.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Plain value types and float maths for the stub's transforms and physics: vectors, rotations,
    /// colours, boxes, and Mathf calls passed on to System.MathF.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>
    /// A rotation, kept as the Euler angles it turns by.
    /// </summary>
    public struct Quaternion
    {
        private readonly Vector3 euler;

        internal Quaternion(Vector3 euler)
        {
            this.euler = euler;
        }

        public Vector3 eulerAngles => euler;

        /// <summary>
        /// The rotation that turns the z axis to face along forward, with no roll.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float pitch = -MathF.Atan2(forward.y, Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z));
            float yaw = MathF.Atan2(forward.x, forward.z);
            return new Quaternion(new Vector3(Transform.Wrap(pitch * Mathf.Rad2Deg), Transform.Wrap(yaw * Mathf.Rad2Deg), 0));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0, 1);
        public static Color magenta => new Color(1, 0, 1, 1);
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Round(float f) => MathF.Round(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    /// <summary>
    /// Only E, with the value 0, which in Unity is KeyCode.None; Unity gives E the value 101.
    /// </summary>
    public enum KeyCode
    {
        E
    }
}
