namespace Eco.Shared.Utils
{
    /// <summary>Single-precision and integer math helpers.</summary>
    public static class Mathf
    {
        /// <summary><paramref name="value"/> brought within [<paramref name="min"/>, <paramref name="max"/>].</summary>
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <inheritdoc cref="Clamp(float, float, float)"/>
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    }
}
