namespace Eco.Shared.Networking
{
    /// <summary>An object of the server that clients can see and that raises events about itself.</summary>
    public interface INetObject
    {
    }
}
