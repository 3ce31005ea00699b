namespace Eco.Gameplay.Civics.Misc
{
    using System.Numerics;
    using Eco.Gameplay.Objects;
    using Eco.Gameplay.Property;
    using Eco.Shared.Math;

    /// <summary>Picks a position and the property (deed) it lies on, if any.</summary>
    public class PickerProperty : Picker
    {
        /// <summary>The deed holding the picked position; null for unclaimed land.</summary>
        public Deed Deed { get; private set; }

        public override void ForceLocation(WorldObject worldObject) => this.ForceLocation(worldObject.Position);

        public void ForceLocation(Vector3 position)
        {
            this.Pos = position.XYZi();
            this.Deed = PropertyManager.GetDeed(this.Pos.XZ);
        }
    }
}
