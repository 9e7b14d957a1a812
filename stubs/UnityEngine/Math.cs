// A plain stand-in of the game engine's vector math (the engine is a host these machines lack), handing
// the work on to System.Numerics; angles are in degrees, as the scripts give them.
using System;
using System.Globalization;
using NV = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(NV v) : this(v.X, v.Y, v.Z) { }

        internal NV N => new NV(x, y, z);

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public Vector3 normalized => N == NV.Zero ? this : new Vector3(NV.Normalize(N));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.N * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.N / d);

        public static float Distance(Vector3 a, Vector3 b) => NV.Distance(a.N, b.N);

        /// <summary>
        /// The angle from one direction to the other, negative where it turns the other way about axis.
        /// </summary>
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
        {
            float lengths = from.N.Length() * to.N.Length();
            if (lengths == 0)
            {
                return 0;
            }
            float angle = MathF.Acos(Math.Clamp(NV.Dot(from.N, to.N) / lengths, -1, 1)) * Mathf.Rad2Deg;
            return NV.Dot(axis.N, NV.Cross(from.N, to.N)) < 0 ? -angle : angle;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        internal NQ q;

        internal Quaternion(NQ q) => this.q = q;

        public static Quaternion identity => new Quaternion(NQ.Identity);

        /// <summary>
        /// Turns z degrees about z, then x about x, then y about y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(NQ.CreateFromYawPitchRoll(y / Mathf.Rad2Deg, x / Mathf.Rad2Deg, z / Mathf.Rad2Deg));

        /// <summary>
        /// Faces along the direction with no roll, so the world's up stays up.
        /// </summary>
        internal static Quaternion LookRotation(NV forward)
        {
            NV f = NV.Normalize(forward);
            return Euler(-MathF.Asin(f.Y) * Mathf.Rad2Deg, MathF.Atan2(f.X, f.Z) * Mathf.Rad2Deg, 0);
        }

        /// <summary>
        /// The angles that Euler turns back into this rotation, each in 0..360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                NV f = NV.Transform(NV.UnitZ, q), r = NV.Transform(NV.UnitX, q), u = NV.Transform(NV.UnitY, q);
                return new Vector3(Wrap(-MathF.Asin(Math.Clamp(f.Y, -1, 1))), Wrap(MathF.Atan2(f.X, f.Z)), Wrap(MathF.Atan2(r.Y, u.Y)));
            }
        }

        static float Wrap(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;
    }

    public static class Mathf
    {
        internal const float Rad2Deg = 180 / MathF.PI;

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }
}
