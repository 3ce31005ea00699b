namespace Eco.WorldGenerator
{
    using Newtonsoft.Json;
    using SharpNoise.Modules;

    /// <summary>The world generator's settings (Configs/WorldGenerator.eco).</summary>
    public class WorldGeneratorConfig
    {
        /// <summary>Width and depth of the world in blocks.</summary>
        public int WorldSize { get; set; } = 32;

        /// <summary>Height of the world in blocks.</summary>
        public int WorldHeight { get; set; } = 32;

        /// <summary>Columns lower than this are filled with water up to it.</summary>
        public int WaterLevel { get; set; } = 12;

        /// <summary>A greyscale image whose red channel gives the heights; when empty the heights come from noise.</summary>
        public string HeightmapImage { get; set; } = "";

        /// <summary>Seed of the noise heightmap.</summary>
        public int Seed { get; set; } = 1;

        /// <summary>Hills per world width of the noise heightmap.</summary>
        public double Frequency { get; set; } = 3;

        Module heightmapModule;

        /// <summary>
        /// The module whose value in [-1, 1] at (x / size, 0, z / size) gives each column's height; built from
        /// <see cref="HeightmapImage"/> or the noise settings unless set.
        /// </summary>
        [JsonIgnore]
        public Module HeightmapModule
        {
            get => this.heightmapModule ??= string.IsNullOrEmpty(this.HeightmapImage)
                ? new Perlin { Seed = this.Seed, Frequency = this.Frequency, OctaveCount = 3 }
                : new BitmapModule(this.HeightmapImage);
            set => this.heightmapModule = value;
        }
    }
}
