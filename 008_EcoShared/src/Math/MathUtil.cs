namespace Eco.Shared.Math
{
    using Eco.Shared.Utils;

    /// <summary>Choosing directions on the ground plane.</summary>
    public static class MathUtil
    {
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
