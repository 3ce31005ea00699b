using Eco.Shared;
using Eco.Shared.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Eco.World
{
    /// <summary>
    /// Pairs the BlockType editor entry with the Block collection it belongs to.
    /// </summary>
    public class BlockType : EditableObjectInCollection<BlockType, Block>
    {
        /// <summary>Intended for strongly typed creation of BlockType objects.</summary>
        public BlockType() { }

        /// <summary>Intended for ease of creation of quick BlockType objects for procedurally generated cases.</summary>
        public BlockType(Type type) { this.Type = type; }
    }
}
