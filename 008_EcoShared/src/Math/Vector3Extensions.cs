namespace Eco.Shared.Math
{
    /// <summary>Grid positions of float positions.</summary>
    public static class Vector3Extensions
    {
        /// <summary>The block column (x, z) that holds the position.</summary>
        public static Vector2i XZi(this System.Numerics.Vector3 v) => new Vector2i((int)System.Math.Floor(v.X), (int)System.Math.Floor(v.Z));
    }
}
