namespace Eco.Shared.Networking
{
    /// <summary>A net object that is sent to clients before those of lower priority.</summary>
    public interface INetObjectPriority
    {
        float Priority { get; }
    }
}
