namespace Eco.Shared.Networking
{
    using System.Numerics;

    /// <summary>A net object with a place in the world.</summary>
    public interface INetObjectPosition : INetObject
    {
        Vector3 Position { get; }
    }
}
