namespace Eco.Gameplay.Civics.Misc
{
    using Eco.Gameplay.Objects;
    using Eco.Shared.Math;

    /// <summary>A place that a contract clause or a civic names, picked in the world.</summary>
    public abstract class Picker
    {
        /// <summary>The picked place's block position.</summary>
        public Vector3i Pos { get; protected set; }

        /// <summary>Picks the place of the object, whatever a player could pick.</summary>
        public abstract void ForceLocation(WorldObject worldObject);
    }
}
