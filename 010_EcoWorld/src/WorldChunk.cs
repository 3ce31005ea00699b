namespace Eco.World
{
    using System;

    /// <summary>One cube of <see cref="World.ChunkSize"/> blocks of the world, and when a block in it last changed.</summary>
    public class WorldChunk
    {
        /// <summary>The real time of the last block change in the chunk.</summary>
        public DateTime LastUpdated { get; set; } = DateTime.MinValue;
    }
}
