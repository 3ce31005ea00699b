namespace Eco.Gameplay.Disasters
{
    using Eco.Core.Utils;

    /// <summary>The meteor heading for the world: its events tell when it appears or is destroyed, hits, or its time to impact changes.</summary>
    public static class MeteorObject
    {
        public static ThreadSafeAction<bool> MeteorStateChangedEvent { get; } = new ThreadSafeAction<bool>();
        public static ThreadSafeAction MeteorImpactedEvent { get; } = new ThreadSafeAction();
        public static ThreadSafeAction MeteorTimeUpdatedEvent { get; } = new ThreadSafeAction();
    }
}
