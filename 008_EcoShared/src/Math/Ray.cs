namespace Eco.Shared.Math
{
    using System.Numerics;

    /// <summary>A position and the direction from it.</summary>
    public struct Ray
    {
        public Ray(Vector3 firstPos, Vector3 dir) { this.FirstPos = firstPos; this.Dir = dir; }

        /// <summary>One step ahead along the forward axis (+Z), pointing forward.</summary>
        public static Ray Forward => new Ray(Vector3.UnitZ, Vector3.UnitZ);

        public Vector3 FirstPos { get; }
        public Vector3 Dir { get; }
    }
}
