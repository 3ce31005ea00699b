// Stand-in for SharpNoise.Utilities.Imaging.Color of the SharpNoise library (not served by any registry):
// a colour of four byte channels.
namespace SharpNoise.Utilities.Imaging
{
    /// <summary>A colour with red, green, blue and alpha bytes.</summary>
    public struct Color
    {
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public byte Alpha { get; }

        public Color(byte red, byte green, byte blue, byte alpha)
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
            this.Alpha = alpha;
        }
    }
}
