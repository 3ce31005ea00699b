namespace Eco.Shared.Networking
{
    /// <summary>An object of the game world that clients see.</summary>
    public interface INetObject
    {
    }
}
