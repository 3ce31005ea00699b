namespace Eco.Shared
{
    /// <summary>Single-precision and integer math helpers.</summary>
    public static class Mathf
    {
        /// <summary><paramref name="value"/> brought within [<paramref name="min"/>, <paramref name="max"/>].</summary>
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <inheritdoc cref="Clamp(float, float, float)"/>
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        /// <summary>The largest whole number not above <paramref name="value"/>, where a value within <paramref name="eps"/> below a whole number counts as that number.</summary>
        public static int FloorToInt(float value, float eps) => (int)System.Math.Floor(value + eps);

        public static float Sqrt(float value) => (float)System.Math.Sqrt(value);

        public static float Pow(float value, float power) => (float)System.Math.Pow(value, power);

        public static float Min(float a, float b) => a < b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static float Abs(float value) => value < 0 ? -value : value;

        /// <summary>The value a share <paramref name="t"/> (0..1) of the way from <paramref name="a"/> to <paramref name="b"/>.</summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        /// <summary>Radians in degrees.</summary>
        public static float RadToDeg(float radians) => radians * 180f / (float)System.Math.PI;
    }
}
