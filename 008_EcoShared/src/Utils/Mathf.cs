namespace Eco.Shared.Utils
{
    /// <summary>Single-precision and integer math helpers.</summary>
    public static class Mathf
    {
        /// <summary><paramref name="value"/> brought within [<paramref name="min"/>, <paramref name="max"/>].</summary>
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <inheritdoc cref="Clamp(float, float, float)"/>
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        public static float Sqrt(float value) => (float)System.Math.Sqrt(value);

        public static float Pow(float value, float power) => (float)System.Math.Pow(value, power);

        public static float Max(float a, float b) => a > b ? a : b;
    }
}
