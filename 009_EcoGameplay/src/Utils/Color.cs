namespace Eco.Gameplay.Utils
{
    using System;
    using System.Globalization;

    /// <summary>A colour with red, green, blue and alpha channels from 0 to 1.</summary>
    public struct Color : IEquatable<Color>
    {
        static readonly Random random = new Random();

        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        /// <summary>The colour of a hex text such as "#FF8000" or "FF8000CC".</summary>
        public Color(string hex) : this(0, 0, 0)
        {
            hex = hex.TrimStart('#');
            float Channel(int i) => int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
            this.r = Channel(0); this.g = Channel(1); this.b = Channel(2);
            this.a = hex.Length >= 8 ? Channel(3) : 1f;
        }

        /// <summary>An opaque colour of random channels.</summary>
        public static Color Random { get { lock (random) return new Color((float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble()); } }

        /// <summary>The colour as "#RRGGBB".</summary>
        public string HexRGB => $"#{(int)(this.r * 255):X2}{(int)(this.g * 255):X2}{(int)(this.b * 255):X2}";

        /// <summary>The colour as "#RRGGBB", for markup.</summary>
        public static implicit operator string(Color color) => color.HexRGB;

        public static bool operator ==(Color x, Color y) => x.Equals(y);
        public static bool operator !=(Color x, Color y) => !x.Equals(y);

        public bool Equals(Color other) => this.r == other.r && this.g == other.g && this.b == other.b && this.a == other.a;
        public override bool Equals(object obj) => obj is Color other && this.Equals(other);
        public override int GetHashCode() => (this.r, this.g, this.b, this.a).GetHashCode();
        public override string ToString() => this.HexRGB;
    }
}
