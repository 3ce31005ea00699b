namespace Eco.Gameplay.Housing
{
    /// <summary>A quality tier of building blocks, from 0 (rough) up.</summary>
    public class BlockTier
    {
        BlockTier(int tier) { this.Tier = tier; }

        public int Tier { get; }

        public static BlockTier GetTier(int tier) => new BlockTier(tier);

        public string UILink() => $"<link=\"BlockTier:{this.Tier}\">Tier {this.Tier}</link>";
    }
}
