namespace Eco.Gameplay.Components
{
    /// <summary>The storage of an object whose items others reach too, such as a chest or a stockpile.</summary>
    public class PublicStorageComponent : StorageComponent
    {
    }
}
