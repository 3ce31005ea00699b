namespace Eco.Shared.Math
{
    using System.Numerics;

    public static class Vector3Extensions
    {
        /// <summary>The block position holding this point.</summary>
        public static Vector3i XYZi(this Vector3 v) => (Vector3i)v;
    }
}
