namespace Eco.Shared.Utils
{
    /// <summary>A colour with red, green, blue and alpha channels from 0 to 1.</summary>
    public struct Color
    {
        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; }

        public Color(float r, float g, float b, float a = 1) { this.R = r; this.G = g; this.B = b; this.A = a; }

        public static Color White => new Color(1, 1, 1);
        public static Color Black => new Color(0, 0, 0);
        public static Color Brown => new Color(0.6f, 0.4f, 0.2f);
        public static Color LightBlue => new Color(0.68f, 0.85f, 0.9f);

        public override string ToString() => $"{this.R:0.##} {this.G:0.##} {this.B:0.##} {this.A:0.##}";
    }
}
