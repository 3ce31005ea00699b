namespace Eco.Mods.TechTree
{
    using Eco.Shared.Serialization;

    /// <summary>A chainsaw: fells a tree in one cut, at a higher cost in calories.</summary>
    [Serialized]
    public class ChainsawItem : AxeItem
    {
        public override float Damage => 1;
        public override float Calories => 40;
    }
}
