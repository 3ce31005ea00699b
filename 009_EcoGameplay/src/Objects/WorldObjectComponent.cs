namespace Eco.Gameplay.Objects
{
    using Eco.Gameplay.Players;

    /// <summary>A part of a world object's behaviour.</summary>
    public abstract class WorldObjectComponent
    {
        public WorldObject Parent { get; internal set; }
        public User Owners => this.Parent.Owners;

        /// <summary>Called when the object is placed in the world.</summary>
        public virtual void Initialize() { }

        /// <summary>Called when the object is destroyed.</summary>
        public virtual void Destroy() { }
    }
}
