namespace Eco.Gameplay.Economy.Contracts
{
    using Eco.Gameplay.Civics.GameValues;
    using Eco.Gameplay.Civics.Misc;
    using Eco.Gameplay.Items;

    /// <summary>The contractor builds a road of the picked blocks between two places.</summary>
    public class ContractClauseBuildRoad : ContractClause
    {
        public GamePickerList SelectedItem { get; } = new GamePickerList(typeof(BlockItem));
        public PickerObject From { get; } = new PickerObject();
        public PickerObject To { get; } = new PickerObject();
        public int Width { get; set; }
    }
}
