namespace Eco.Gameplay.Objects
{
    /// <summary>Refers to a world object by its id, so it can be saved and looked up again.</summary>
    public class WorldObjectHandle
    {
        public WorldObjectHandle() { }
        public WorldObjectHandle(WorldObject obj) { this.Id = obj.ID; }

        public int Id { get; set; }

        /// <summary>The object, while it stands in the world.</summary>
        public WorldObject Object => WorldObjectManager.TryGetObject(this.Id);
    }
}
