namespace Eco.Shared.Math
{
    using System.Numerics;

    /// <summary>Block and ground-plane helpers for points in the world.</summary>
    public static class Vector3Extensions
    {
        /// <summary>The block holding this point.</summary>
        public static Vector3i XYZi(this Vector3 v) => (Vector3i)v;

        /// <summary>Each coordinate rounded up.</summary>
        public static Vector3i CeilingToInt(this Vector3 v) => new Vector3i((int)System.Math.Ceiling(v.X), (int)System.Math.Ceiling(v.Y), (int)System.Math.Ceiling(v.Z));

        /// <summary>The nearest block corner.</summary>
        public static Vector3i Round(this Vector3 v) => new Vector3i((int)System.Math.Round(v.X), (int)System.Math.Round(v.Y), (int)System.Math.Round(v.Z));

        /// <summary>The block column (x, z) that holds the position.</summary>
        public static Vector2i XZi(this Vector3 v) => new Vector2i((int)System.Math.Floor(v.X), (int)System.Math.Floor(v.Z));

        /// <summary>The point on the ground plane: x, and z as y.</summary>
        public static Vector2 XZ(this Vector3 v) => new Vector2(v.X, v.Z);

        public static Vector3 WithY(this Vector3 v, float y) => new Vector3(v.X, y, v.Z);

        /// <summary>The vector pointing the other way.</summary>
        public static Vector3 Inverse(this Vector3 v) => -v;

        /// <summary>The turn about the up axis that faces the forward axis (+Z) along the direction.</summary>
        public static Quaternion ToQuat(this Vector3 direction)
        {
            var half = (float)System.Math.Atan2(direction.X, direction.Z) / 2;
            return new Quaternion(0, (float)System.Math.Sin(half), 0, (float)System.Math.Cos(half));
        }

        public static float Magnitude(this Vector3 v) => v.Length();

        /// <summary>This direction scaled to length 1 (zero stays zero).</summary>
        public static Vector3 Normalize(this Vector3 v) => v == Vector3.Zero ? Vector3.Zero : Vector3.Normalize(v);

        /// <summary>The world position of the block holding this point, or <see cref="WorldPosition3i.Invalid"/> above or below the world.</summary>
        public static WorldPosition3i WorldPosition3iOrInvalid(this Vector3 v) => v.XYZi().WorldPosition3iOrInvalid();
    }
}
