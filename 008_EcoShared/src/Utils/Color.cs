/*
 * Holds a colour as four float channels from 0 to 1, built from floats or from hex text, with
 * named presets and one shared random generator. Equality compares the channels exactly, and the
 * implicit string conversion gives "#RRGGBB" text, which drops alpha.
 */
namespace Eco.Shared.Utils
{
    using System;
    using System.Globalization;

    /// <summary>A colour with red, green, blue and alpha channels from 0 to 1.</summary>
    public struct Color : IEquatable<Color>
    {
        /// <summary>
        /// One generator shared by all threads; the Random property locks it, since System.Random
        /// is not safe for concurrent use.
        /// </summary>
        static readonly Random random = new Random();

        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; }

        public Color(float r, float g, float b, float a = 1) { this.R = r; this.G = g; this.B = b; this.A = a; }

        /// <summary>The colour of a hex text such as "#FF8000" or "FF8000CC".</summary>
        public Color(string hex) : this(0, 0, 0)
        {
            hex = hex.TrimStart('#');
            // Channel i reads the i-th pair of hex digits: for "#FF8000" the '#' is trimmed, and
            // Channel(1) parses "80" as 128, giving 128/255 ≈ 0.502.
            float Channel(int i) => int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
            this.R = Channel(0); this.G = Channel(1); this.B = Channel(2);
            // Alpha is read only when eight or more digits remain, so six digits give an opaque
            // colour.
            this.A = hex.Length >= 8 ? Channel(3) : 1f;
        }

        public static Color White => new Color(1, 1, 1);
        public static Color Black => new Color(0, 0, 0);
        public static Color Brown => new Color(0.6f, 0.4f, 0.2f);
        public static Color LightBlue => new Color(0.68f, 0.85f, 0.9f);
        public static Color LightRed => new Color(1f, 0.5f, 0.5f);
        public static Color Green => new Color(0, 1, 0);
        public static Color LightCyan => new Color(0.88f, 1f, 1f);
        public static Color Cyan => new Color(0, 1, 1);

        /// <summary>An opaque colour of random channels.</summary>
        public static Color Random { get { lock (random) return new Color((float)random.NextDouble(), (float)random.NextDouble(), (float)random.NextDouble()); } }

        /// <summary>The colour as "#RRGGBB".</summary>
        public string HexRGB => $"#{(int)(this.R * 255):X2}{(int)(this.G * 255):X2}{(int)(this.B * 255):X2}";

        /// <summary>The colour as "#RRGGBB", for markup.</summary>
        public static implicit operator string(Color color) => color.HexRGB;

        public static bool operator ==(Color x, Color y) => x.Equals(y);
        public static bool operator !=(Color x, Color y) => !x.Equals(y);

        /// <summary>
        /// Channels are compared exactly as floats, so colours that print alike in ToString may
        /// still be unequal; GetHashCode hashes the same four values to stay consistent with this.
        /// </summary>
        public bool Equals(Color other) => this.R == other.R && this.G == other.G && this.B == other.B && this.A == other.A;
        public override bool Equals(object obj) => obj is Color other && this.Equals(other);
        public override int GetHashCode() => (this.R, this.G, this.B, this.A).GetHashCode();
        public override string ToString() => $"{this.R:0.##} {this.G:0.##} {this.B:0.##} {this.A:0.##}";
    }
}
