// Stand-in for SharpNoise.Utilities.Imaging.GradientColor of the SharpNoise library (not served by any
// registry): colours at points of a line, blended linearly between them.
namespace SharpNoise.Utilities.Imaging
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>A colour gradient through points ordered by position.</summary>
    public class GradientColor
    {
        readonly GradientPoint[] points;

        public GradientColor(IEnumerable<GradientPoint> points)
        {
            this.points = points.OrderBy(p => p.Position).ToArray();
        }

        /// <summary>The colour at a position; before the first and after the last point, that point's colour.</summary>
        public Color GetColor(double position)
        {
            if (this.points.Length == 0) return default;
            if (position <= this.points[0].Position) return this.points[0].Color;
            for (var i = 1; i < this.points.Length; i++)
            {
                var a = this.points[i - 1];
                var b = this.points[i];
                if (position > b.Position) continue;
                var t = (position - a.Position) / (b.Position - a.Position);
                byte Mix(byte x, byte y) => (byte)(x + (y - x) * t);
                return new Color(Mix(a.Color.Red, b.Color.Red), Mix(a.Color.Green, b.Color.Green), Mix(a.Color.Blue, b.Color.Blue), Mix(a.Color.Alpha, b.Color.Alpha));
            }
            return this.points[this.points.Length - 1].Color;
        }

        /// <summary>A colour at a position of the gradient.</summary>
        public struct GradientPoint
        {
            public double Position { get; }
            public Color Color { get; }

            public GradientPoint(double position, Color color)
            {
                this.Position = position;
                this.Color = color;
            }
        }
    }
}
