namespace Eco.Shared.Math
{
    using System;

    /// <summary>A point or direction on a plane.</summary>
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);

        /// <summary>This direction scaled to length 1 (zero stays zero).</summary>
        public Vector2 Normalized
        {
            get
            {
                var length = (float)System.Math.Sqrt(this.x * this.x + this.y * this.y);
                return length > 0 ? new Vector2(this.x / length, this.y / length) : zero;
            }
        }

        /// <summary>The grid cell holding this point.</summary>
        public Vector2i Floor => new Vector2i((int)System.Math.Floor(this.x), (int)System.Math.Floor(this.y));

        /// <summary>The nearest grid point.</summary>
        public Vector2i Round => new Vector2i((int)System.Math.Round(this.x), (int)System.Math.Round(this.y));

        /// <summary>The cell holding this point, each coordinate rounded up.</summary>
        public Vector2i RoundUp => new Vector2i((int)System.Math.Ceiling(this.x), (int)System.Math.Ceiling(this.y));

        /// <summary>This vector turned counter-clockwise by <paramref name="degrees"/>.</summary>
        public Vector2 Rotate(float degrees)
        {
            var rad = degrees * System.Math.PI / 180;
            var cos = System.Math.Cos(rad);
            var sin = System.Math.Sin(rad);
            return new Vector2((float)(this.x * cos - this.y * sin), (float)(this.x * sin + this.y * cos));
        }

        /// <summary>The signed angle in degrees, between -180 and 180, turning from this direction to <paramref name="other"/>.</summary>
        public float AngleDeg(Vector2 other) => (float)(System.Math.Atan2(this.x * other.y - this.y * other.x, this.x * other.x + this.y * other.y) * 180 / System.Math.PI);

        /// <summary>The 3-D point with x from this x, z from this y, and the given height.</summary>
        public System.Numerics.Vector3 X_Z(float y = 0) => new System.Numerics.Vector3(this.x, y, this.y);

        public static float Distance(Vector2 a, Vector2 b) => (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
        public static bool operator ==(Vector2 a, Vector2 b) => a.Equals(b);
        public static bool operator !=(Vector2 a, Vector2 b) => !a.Equals(b);
        public static implicit operator Vector2(Vector2i v) => new Vector2(v.x, v.y);

        public bool Equals(Vector2 other) => this.x == other.x && this.y == other.y;
        public override bool Equals(object obj) => obj is Vector2 other && this.Equals(other);
        public override int GetHashCode() => (this.x.GetHashCode() * 397) ^ this.y.GetHashCode();
        public override string ToString() => $"({this.x:0.##}, {this.y:0.##})";
    }
}
