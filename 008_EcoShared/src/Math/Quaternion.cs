namespace Eco.Shared.Math
{
    /// <summary>A rotation in the world.</summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>No rotation.</summary>
        public static Quaternion Identity => new Quaternion(0, 0, 0, 1);

        public override string ToString() => $"({this.x}, {this.y}, {this.z}, {this.w})";
    }
}
