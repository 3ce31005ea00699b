/*
 * Converts an Eco color, whose channels are taken as 0 to 1 floats, into a SharpNoise color with
 * byte channels for gradient rendering.
 */
using Eco.Shared.Utils;
using SharpNoise.Utilities.Imaging;

namespace Eco.WorldGenerator;

public static class EcoColorExtensions
{
    public static SharpNoise.Utilities.Imaging.Color ToSharpNoiseColor(this Eco.Shared.Utils.Color color) => new SharpNoise.Utilities.Imaging.Color(
        (byte) (color.R * 255),
        (byte) (color.G * 255),
        (byte) (color.B * 255),
        (byte) (color.A * 255));
}
