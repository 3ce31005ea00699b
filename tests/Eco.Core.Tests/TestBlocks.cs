using Eco.World;

namespace Eco.Core.Tests
{
    /// <summary>Prepares the block types once for every test of the process: <see cref="Block.Initialize"/> may run only once.</summary>
    static class TestBlocks
    {
        static readonly Lazy<bool> initialized = new Lazy<bool>(() => { Block.Initialize(); return true; });

        public static void Initialize() => _ = initialized.Value;
    }
}
