namespace Eco.Gameplay.Components
{
    using Eco.Gameplay.Items;

    /// <summary>The storage of an object whose items others reach too, such as a chest or a stockpile.</summary>
    public class PublicStorageComponent : StorageComponent
    {
        /// <summary>The items stored, which others may reach.</summary>
        public Inventory Storage => this.Inventory;
    }
}
