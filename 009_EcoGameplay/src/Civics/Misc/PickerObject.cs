namespace Eco.Gameplay.Civics.Misc
{
    using Eco.Gameplay.Objects;

    /// <summary>Picks a world object, such as the storage a clause takes items from.</summary>
    public class PickerObject : Picker
    {
        public override void ForceLocation(WorldObject worldObject) => this.Pos = worldObject.Position3i;
    }
}
