/*
 * A rotation held as four quaternion components, which are handed to System.Numerics to turn
 * vectors; it does no quaternion maths of its own.
 */
namespace Eco.Shared.Math
{
    /// <summary>A rotation in the world.</summary>
    public struct Quaternion
    {
        /// <summary>
        /// The vector part of the quaternion; w is the scalar part, and the rotation is none when w
        /// is 1 and the others are 0.
        /// </summary>
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>No rotation.</summary>
        public static Quaternion Identity => new Quaternion(0, 0, 0, 1);

        /// <summary>The vector turned by the rotation.</summary>
        public static System.Numerics.Vector3 operator *(Quaternion q, System.Numerics.Vector3 v) => System.Numerics.Vector3.Transform(v, new System.Numerics.Quaternion(q.x, q.y, q.z, q.w));

        public override string ToString() => $"({this.x}, {this.y}, {this.z}, {this.w})";
    }
}
