using System;
using Eco.World;

namespace Eco.Core.Tests
{
    /// <summary>The block types, set up once for all tests of the run (a second set-up throws).</summary>
    static class BlockTypes
    {
        static readonly Lazy<bool> ready = new Lazy<bool>(() => { Block.Initialize(); return true; });

        public static void Ensure() => _ = ready.Value;
    }
}
