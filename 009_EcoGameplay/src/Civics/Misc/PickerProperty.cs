namespace Eco.Gameplay.Civics.Misc
{
    using System.Numerics;
    using Eco.Gameplay.Objects;
    using Eco.Shared.Math;

    /// <summary>Picks a position on a property, such as the plot a clause is about.</summary>
    public class PickerProperty : Picker
    {
        public override void ForceLocation(WorldObject worldObject) => this.ForceLocation(worldObject.Position);

        public void ForceLocation(Vector3 position) => this.Pos = position.XYZi();
    }
}
