namespace Eco.Shared.Math
{
    /// <summary>A point on the plane with float coordinates.</summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        /// <summary>The nearest grid point.</summary>
        public Vector2i Round => new Vector2i((int)System.Math.Round(this.x), (int)System.Math.Round(this.y));

        public static implicit operator Vector2(Vector2i v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({this.x}, {this.y})";
    }
}
