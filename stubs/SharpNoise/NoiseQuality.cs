// Stand-in for SharpNoise.NoiseQuality of the SharpNoise library (not served by any registry).
namespace SharpNoise
{
    /// <summary>How smoothly noise is interpolated between lattice points.</summary>
    public enum NoiseQuality
    {
        Fast,
        Standard,
        Best,
    }
}
