namespace Eco.Shared.Math
{
    using Eco.Shared.Utils;

    /// <summary>Formulas for values that grow more slowly the more there is, and for choosing directions on the ground plane.</summary>
    public static class MathUtil
    {
        /// <summary>The share kept by the <paramref name="index"/>-th of several like things (0 is the first): <paramref name="percent"/> to the power of the index.</summary>
        public static float DiminishingReturn(float percent, int index) => Mathf.Pow(percent, index);

        /// <summary>
        /// <paramref name="value"/> added on top of a cap, shrinking exponentially so that the result stays below
        /// <paramref name="range"/>; a higher <paramref name="percent"/> keeps more of the value.
        /// </summary>
        public static float DiminishingReturnExtra(float percent, float value, float range) =>
            range <= 0 || value <= 0 ? 0 : range * (1 - Mathf.Pow(1 - Mathf.Clamp(percent, 0, 1), value / range));

        /// <summary>How far <paramref name="value"/> is from <paramref name="min"/> to <paramref name="max"/>, from 0 to 1.</summary>
        public static float GetPercentThrough(float value, float min, float max) => max <= min ? (value >= max ? 1 : 0) : Mathf.Clamp((value - min) / (max - min), 0, 1);

        /// <summary>Whether the two values differ by no more than <paramref name="margin"/>.</summary>
        public static bool EqualWithinMargin(this float a, float b, float margin = 0.001f) => System.Math.Abs(a - b) <= margin;

        /// <summary>The turn in degrees from <paramref name="origin"/> to <paramref name="target"/>, limited to <paramref name="maxAngleRad"/> either way.</summary>
        public static float ClampDirectionAngleDeg(Vector2 origin, Vector2 target, float maxAngleRad)
        {
            var max = Mathf.RadToDeg(maxAngleRad);
            return Mathf.Clamp(origin.AngleDeg(target), -max, max);
        }

        /// <summary>
        /// A direction turned from <paramref name="origin"/> towards the <paramref name="sign"/> side by an offset between
        /// <paramref name="minOffsetDeg"/> and <paramref name="maxOffsetDeg"/>; the offset allowed narrows towards the minimum
        /// as <paramref name="tryNum"/> approaches <paramref name="tryCount"/>. <paramref name="minDirection"/> is
        /// <paramref name="minOffsetDirection"/> turned by the minimum offset.
        /// </summary>
        public static void ClampDirectionToOffsetDeg(out Vector2 direction, out Vector2 minDirection, Vector2 origin, Vector2 target, Vector2 minOffsetDirection, int sign, float minOffsetDeg, float maxOffsetDeg, int tryNum, int tryCount)
        {
            var side = sign == 0 ? (RandomUtil.Chance(0.5f) ? 1 : -1) : sign;
            var share = tryCount <= 0 ? 0 : 1 - (float)tryNum / tryCount;
            var offset = RandomUtil.Range(minOffsetDeg, Mathf.Lerp(minOffsetDeg, maxOffsetDeg, share));
            direction = origin.Rotate(side * offset).Normalized;
            minDirection = minOffsetDirection.Rotate(side * minOffsetDeg).Normalized;
        }
    }
}
