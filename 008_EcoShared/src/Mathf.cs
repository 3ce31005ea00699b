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

        public static float Max(float a, float b) => a > b ? a : b;
    }
}
