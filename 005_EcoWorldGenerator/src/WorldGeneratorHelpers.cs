/*
 * Holds helpers for blending colors and locating points on a world that wraps every worldSize
 * units, plus crater settings with defaults.
 */
using System;
using System.Drawing;

namespace Eco.WorldGenerator
{
    using Eco.Shared.Localization;
    using Eco.Shared.Math;

    public static class Extensions
    {
        public static Color Lerp(this Color start, Color end, float amount)
        {
            // Amount isn't clamped. With start R 100, end R 200 and amount 0.25, R comes out as
            // 125.
            byte a = (byte)(start.A + (end.A - start.A) * amount);
            byte r = (byte)(start.R + (end.R - start.R) * amount);
            byte g = (byte)(start.G + (end.G - start.G) * amount);
            byte b = (byte)(start.B + (end.B - start.B) * amount);

            return Color.FromArgb(a, r, g, b);
        }

        public static PointF ClosestWrappedLocation(PointF viewPosition, PointF position, int worldSize = 500)
        {
            var bestLocation = new PointF(position.X, position.Y);
            var threshold = new PointF(worldSize * 0.5f, worldSize * 0.5f);
            var diff = new PointF(position.X - viewPosition.X, position.Y - viewPosition.Y);

            // Shifts at most one world per axis, so it assumes the two points are within one and a
            // half worlds of each other. With worldSize 500, view X 10 and position X 480, the
            // diff is 470 > 250, so X becomes -20, which is 30 away. A diff of exactly 250 is left
            // as is.
            if (diff.X < -threshold.X)
            {
                bestLocation.X += worldSize;
            }
            else if (diff.X > threshold.X)
            {
                bestLocation.X -= worldSize;
            }

            if (diff.Y < -threshold.Y)
            {
                bestLocation.Y += worldSize;
            }
            else if (diff.Y > threshold.Y)
            {
                bestLocation.Y -= worldSize;
            }

            return bestLocation;
        }
    }

    /// <summary>
    /// ExpandableObjectConverter lets a property grid show these settings as an expandable entry.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Localized]
    public class CraterSettings
    {
        [LocDescription("Frequency of craters (should be very low)")]
        public float Frequency { get; set; }

        [LocDescription("Radius range")]
        public Range RadiusRange { get; set; }

        [LocDescription("Depth range (percent of radius)")]
        public Range DepthRange { get; set; }

        public CraterSettings()
        {
            this.Frequency = 0.01f;
            this.RadiusRange = new Range(5, 50);
            this.DepthRange = new Range(0.1f, 0.5f);
        }
    }
}
