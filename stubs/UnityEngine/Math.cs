// Stand-in for Unity (UnityEngine): vectors, rotations, colours, curves and the math helpers.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float i_X, float i_Y)
        {
            x = i_X;
            y = i_Y;
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y; }
        }

        public float magnitude
        {
            get { return Mathf.Sqrt(sqrMagnitude); }
        }

        public Vector2 normalized
        {
            get { return magnitude > 1E-05f ? this / magnitude : new Vector2(0, 0); }
        }

        public static Vector2 operator -(Vector2 i_A, Vector2 i_B)
        {
            return new Vector2(i_A.x - i_B.x, i_A.y - i_B.y);
        }

        public static Vector2 operator /(Vector2 i_A, float i_D)
        {
            return new Vector2(i_A.x / i_D, i_A.y / i_D);
        }

        public static implicit operator Vector3(Vector2 i_V)
        {
            return new Vector3(i_V.x, i_V.y, 0);
        }

        public static implicit operator Vector2(Vector3 i_V)
        {
            return new Vector2(i_V.x, i_V.y);
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2})";
        }
    }

    public struct Vector3 : IEquatable<Vector3>
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float i_X, float i_Y, float i_Z)
        {
            x = i_X;
            y = i_Y;
            z = i_Z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public float magnitude
        {
            get { return Mathf.Sqrt(sqrMagnitude); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1E-05f ? this / magnitude : zero; }
        }

        public static Vector3 operator +(Vector3 i_A, Vector3 i_B)
        {
            return new Vector3(i_A.x + i_B.x, i_A.y + i_B.y, i_A.z + i_B.z);
        }

        public static Vector3 operator -(Vector3 i_A, Vector3 i_B)
        {
            return new Vector3(i_A.x - i_B.x, i_A.y - i_B.y, i_A.z - i_B.z);
        }

        public static Vector3 operator -(Vector3 i_A)
        {
            return new Vector3(-i_A.x, -i_A.y, -i_A.z);
        }

        public static Vector3 operator *(Vector3 i_A, float i_D)
        {
            return new Vector3(i_A.x * i_D, i_A.y * i_D, i_A.z * i_D);
        }

        public static Vector3 operator *(float i_D, Vector3 i_A)
        {
            return i_A * i_D;
        }

        public static Vector3 operator /(Vector3 i_A, float i_D)
        {
            return new Vector3(i_A.x / i_D, i_A.y / i_D, i_A.z / i_D);
        }

        public static bool operator ==(Vector3 i_A, Vector3 i_B)
        {
            return (i_A - i_B).sqrMagnitude < 9.99999944E-11f;
        }

        public static bool operator !=(Vector3 i_A, Vector3 i_B)
        {
            return !(i_A == i_B);
        }

        public bool Equals(Vector3 i_Other)
        {
            return x.Equals(i_Other.x) && y.Equals(i_Other.y) && z.Equals(i_Other.z);
        }

        public override bool Equals(object i_Other)
        {
            return i_Other is Vector3 other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public static Vector3 Scale(Vector3 i_A, Vector3 i_B)
        {
            return new Vector3(i_A.x * i_B.x, i_A.y * i_B.y, i_A.z * i_B.z);
        }

        public static Vector3 Cross(Vector3 i_A, Vector3 i_B)
        {
            return new Vector3(i_A.y * i_B.z - i_A.z * i_B.y, i_A.z * i_B.x - i_A.x * i_B.z, i_A.x * i_B.y - i_A.y * i_B.x);
        }

        public static float Distance(Vector3 i_A, Vector3 i_B)
        {
            return (i_A - i_B).magnitude;
        }

        public static Vector3 Lerp(Vector3 i_A, Vector3 i_B, float i_T)
        {
            return LerpUnclamped(i_A, i_B, Mathf.Clamp01(i_T));
        }

        public static Vector3 LerpUnclamped(Vector3 i_A, Vector3 i_B, float i_T)
        {
            return i_A + (i_B - i_A) * i_T;
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float i_X, float i_Y, float i_Z, float i_W)
        {
            x = i_X;
            y = i_Y;
            z = i_Z;
            w = i_W;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        public static Quaternion AngleAxis(float i_Degrees, Vector3 i_Axis)
        {
            Vector3 axis = i_Axis.normalized;
            float half = i_Degrees * Mathf.Deg2Rad * 0.5f;
            float sin = Mathf.Sin(half);
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, Mathf.Cos(half));
        }

        /// <summary>Rotates about z, then x, then y, as Unity does.</summary>
        public static Quaternion Euler(Vector3 i_Euler)
        {
            return AngleAxis(i_Euler.y, Vector3.up) * AngleAxis(i_Euler.x, Vector3.right) * AngleAxis(i_Euler.z, Vector3.forward);
        }

        public static Quaternion Inverse(Quaternion i_Q)
        {
            return new Quaternion(-i_Q.x, -i_Q.y, -i_Q.z, i_Q.w);
        }

        public static Quaternion operator *(Quaternion i_A, Quaternion i_B)
        {
            return new Quaternion(
                i_A.w * i_B.x + i_A.x * i_B.w + i_A.y * i_B.z - i_A.z * i_B.y,
                i_A.w * i_B.y + i_A.y * i_B.w + i_A.z * i_B.x - i_A.x * i_B.z,
                i_A.w * i_B.z + i_A.z * i_B.w + i_A.x * i_B.y - i_A.y * i_B.x,
                i_A.w * i_B.w - i_A.x * i_B.x - i_A.y * i_B.y - i_A.z * i_B.z);
        }

        public static Vector3 operator *(Quaternion i_Q, Vector3 i_V)
        {
            Vector3 u = new Vector3(i_Q.x, i_Q.y, i_Q.z);
            Vector3 t = 2 * Vector3.Cross(u, i_V);
            return i_V + i_Q.w * t + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float i_R, float i_G, float i_B, float i_A = 1.0f)
        {
            r = i_R;
            g = i_G;
            b = i_B;
            a = i_A;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color blue { get { return new Color(0, 0, 1); } }

        public static Color Lerp(Color i_A, Color i_B, float i_T)
        {
            return new Color(Mathf.Lerp(i_A.r, i_B.r, i_T), Mathf.Lerp(i_A.g, i_B.g, i_T), Mathf.Lerp(i_A.b, i_B.b, i_T), Mathf.Lerp(i_A.a, i_B.a, i_T));
        }

        public static bool operator ==(Color i_A, Color i_B)
        {
            // Unity's Color equality tolerates tiny differences. Here each channel must match
            // exactly, so colours reached by Lerp or arithmetic may compare unequal.
            return i_A.r == i_B.r && i_A.g == i_B.g && i_A.b == i_B.b && i_A.a == i_B.a;
        }

        public static bool operator !=(Color i_A, Color i_B)
        {
            return !(i_A == i_B);
        }

        public override bool Equals(object i_Other)
        {
            return i_Other is Color other && this == other;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }

        public override string ToString()
        {
            return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte i_R, byte i_G, byte i_B, byte i_A)
        {
            r = i_R;
            g = i_G;
            b = i_B;
            a = i_A;
        }

        public static implicit operator Color(Color32 i_C)
        {
            return new Color(i_C.r / 255f, i_C.g / 255f, i_C.b / 255f, i_C.a / 255f);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float i_X, float i_Y, float i_Width, float i_Height)
        {
            x = i_X;
            y = i_Y;
            width = i_Width;
            height = i_Height;
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 i_Center, Vector3 i_Size)
        {
            center = i_Center;
            size = i_Size;
        }

        public Vector3 min
        {
            get { return center - size * 0.5f; }
        }

        public Vector3 max
        {
            get { return center + size * 0.5f; }
        }

        public bool Intersects(Bounds i_Other)
        {
            Vector3 aMin = min, aMax = max, bMin = i_Other.min, bMax = i_Other.max;
            // Unity counts touching boxes as intersecting, but the strict comparisons here do not,
            // so two boxes that are both flat on one axis, as BoxCollider2D bounds are in z, never
            // intersect.
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 i_Origin, Vector3 i_Direction)
        {
            origin = i_Origin;
            direction = i_Direction.normalized;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float i_Time, float i_Value)
        {
            time = i_Time;
            value = i_Value;
        }
    }

    /// <summary>A curve through its keys, evaluated linearly between them and held past the ends.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] i_Keys)
        {
            keys = i_Keys;
        }

        public static AnimationCurve Linear(float i_TimeStart, float i_ValueStart, float i_TimeEnd, float i_ValueEnd)
        {
            return new AnimationCurve(new Keyframe(i_TimeStart, i_ValueStart), new Keyframe(i_TimeEnd, i_ValueEnd));
        }

        public float Evaluate(float i_Time)
        {
            if (keys.Length == 0)
            {
                return 0;
            }

            if (i_Time <= keys[0].time)
            {
                return keys[0].value;
            }

            for (int i = 1; i < keys.Length; i++)
            {
                if (i_Time <= keys[i].time)
                {
                    // Unity interpolates with each key's tangents. Keyframe here has none, so
                    // values between keys follow a straight line.
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (i_Time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
                }
            }

            return keys.Last().value;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static float Sqrt(float i_F) { return (float)Math.Sqrt(i_F); }
        public static float Sin(float i_F) { return (float)Math.Sin(i_F); }
        public static float Cos(float i_F) { return (float)Math.Cos(i_F); }
        public static float Abs(float i_F) { return Math.Abs(i_F); }
        public static float Min(float i_A, float i_B) { return Math.Min(i_A, i_B); }

        public static float Clamp(float i_Value, float i_Min, float i_Max)
        {
            return i_Value < i_Min ? i_Min : i_Value > i_Max ? i_Max : i_Value;
        }

        public static int Clamp(int i_Value, int i_Min, int i_Max)
        {
            return i_Value < i_Min ? i_Min : i_Value > i_Max ? i_Max : i_Value;
        }

        public static float Clamp01(float i_Value)
        {
            return Clamp(i_Value, 0, 1);
        }

        public static float Lerp(float i_A, float i_B, float i_T)
        {
            return i_A + (i_B - i_A) * Clamp01(i_T);
        }

        public static float Repeat(float i_T, float i_Length)
        {
            return Clamp(i_T - (float)Math.Floor(i_T / i_Length) * i_Length, 0, i_Length);
        }

        public static float PingPong(float i_T, float i_Length)
        {
            i_T = Repeat(i_T, i_Length * 2);
            return i_Length - Math.Abs(i_T - i_Length);
        }
    }

    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        /// <summary>
        /// The generator differs from Unity's, so a given seed yields other numbers than it would
        /// in Unity.
        /// </summary>
        public static void InitState(int i_Seed)
        {
            s_Random = new System.Random(i_Seed);
        }

        public static float value
        {
            // Unity's value can return 1.0, but NextDouble stays below 1, so 1.0 never appears
            // here.
            get { return (float)s_Random.NextDouble(); }
        }

        /// <summary>Max exclusive; with min above max it picks from max + 1 to min.</summary>
        public static int Range(int i_Min, int i_Max)
        {
            if (i_Min == i_Max)
            {
                return i_Min;
            }

            return i_Min < i_Max ? s_Random.Next(i_Min, i_Max) : i_Max + 1 + s_Random.Next(i_Min - i_Max);
        }

        public static float Range(float i_Min, float i_Max)
        {
            // Unity's float Range may return max, but value stays below 1, so max is never reached
            // here: for min 2 and max 4 the results lie in [2, 4).
            return i_Min + (i_Max - i_Min) * value;
        }
    }
}
