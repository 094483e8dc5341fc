// Stand-in for the Unity engine (Unity 5's API): Transform and the vector, rotation and colour
// types it works with. System.Numerics does the arithmetic.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// A plain field in this stub: a child's position is not moved by its parent's, unlike
        /// Unity, where children follow their parent.
        /// </summary>
        public Transform parent;

        public Transform root => parent == null ? this : parent.root;
        public Vector3 up => rotation * new Vector3(0f, 1f, 0f);
        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);
        public Vector3 right => rotation * new Vector3(1f, 0f, 0f);

        /// <summary>
        /// Applies only this transform's own rotation and scale, unlike Unity, which also applies
        /// every parent's.
        /// </summary>
        public Vector3 TransformPoint(Vector3 position) =>
            this.position + rotation * new Vector3(position.N * localScale.N);

        public Vector3 InverseTransformPoint(Vector3 position) =>
            new Vector3(Numerics.Vector3.Transform((position - this.position).N, Numerics.Quaternion.Inverse(rotation.N)) / localScale.N);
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

        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }

        internal Numerics.Vector3 N => new Numerics.Vector3(x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.N);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        Quaternion(Numerics.Quaternion q)
        {
            x = q.X;
            y = q.Y;
            z = q.Z;
            w = q.W;
        }

        internal Numerics.Quaternion N => new Numerics.Quaternion(x, y, z, w);

        // Degrees; turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180f, x * MathF.PI / 180f, z * MathF.PI / 180f));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(Numerics.Vector3.Transform(v.N, q.N));
    }

    public struct Color
    {
        public float r, g, b;

        Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color magenta => new Color(1f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color green => new Color(0f, 1f, 0f);
        public static Color red => new Color(1f, 0f, 0f);
    }
}
