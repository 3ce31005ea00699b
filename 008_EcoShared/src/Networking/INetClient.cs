namespace Eco.Shared.Networking
{
    /// <summary>
    /// A connected client that messages and serialized values are meant for.
    /// </summary>
    public interface INetClient
    {
    }
}
