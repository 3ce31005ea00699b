namespace Eco.World
{
    using System.Collections.Generic;
    using Eco.Shared.Math;
    using Eco.Shared.Serialization;

    /// <summary>The saved form of the block world: its size, the block type names used, and one palette index per block.</summary>
    [Serialized]
    public class WorldData
    {
        /// <summary>The number of blocks along each axis.</summary>
        public Vector3i Size { get; set; }

        /// <summary>Full names of the block types; a block's byte is an index into this list.</summary>
        public List<string> Palette { get; set; } = new List<string>();

        /// <summary>One palette index per block, x fastest, then z, then y.</summary>
        public byte[] Blocks { get; set; }
    }
}
