namespace Eco.Gameplay.Components
{
    using Eco.Gameplay.Housing;
    using Eco.Gameplay.Objects;

    /// <summary>Makes a world object furniture: it adds its <see cref="HousingVal"/> to the room it stands in.</summary>
    public class HousingComponent : WorldObjectComponent
    {
        public HousingValue HousingVal { get; set; }

        public override void Initialize() => HousingManager.UpdateDeedAt(this.Parent);

        public override void Destroy() => HousingManager.UpdateDeedAt(this.Parent);
    }
}
