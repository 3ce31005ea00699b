namespace Eco.Shared.Math
{
    /// <summary>Grid positions of float positions.</summary>
    public static class Vector3Extensions
    {
        /// <summary>The block column (x, z) that holds the position.</summary>
        public static Vector2i XZi(this System.Numerics.Vector3 v) => new Vector2i((int)System.Math.Floor(v.X), (int)System.Math.Floor(v.Z));

        /// <summary>The block the point lies in.</summary>
        public static Vector3i XYZi(this System.Numerics.Vector3 v) => (Vector3i)v;

        /// <summary>Each coordinate rounded up.</summary>
        public static Vector3i CeilingToInt(this System.Numerics.Vector3 v) => new Vector3i((int)System.Math.Ceiling(v.X), (int)System.Math.Ceiling(v.Y), (int)System.Math.Ceiling(v.Z));
    }
}
